// Stand-in for PerpetuumSoft Instrumentation's IndicatorWidget, the commercial gauge library's
// control: it loads the instrument's elements from the stream and draws them plainly.

#region

using System.Drawing;
using System.Windows.Forms;

using PerpetuumSoft.Instrumentation.Model;

#endregion

namespace PerpetuumSoft.Instrumentation.Windows.Forms
{
    /// <summary>
    /// Shows an instrument: each visible label's text and each visible group's caption.
    /// </summary>
    public class IndicatorWidget : UserControl
    {
        #region Fields

        private string instrumentationStream;

        private double zoomScale = 1;

        #endregion

        #region Methods

        public IndicatorWidget()
        {
            this.Instrument = new Instrument(this);
        }

        public bool HideFocusRectangle { get; set; }

        public double Maximum { get; set; }

        public double Minimum { get; set; }

        public Instrument Instrument { get; }

        /// <summary>
        /// The instrument's description; setting it loads the instrument's elements.
        /// </summary>
        public string InstrumentationStream
        {
            get => this.instrumentationStream;
            set
            {
                this.instrumentationStream = value;
                this.Instrument.Load(value);
            }
        }

        /// <summary>
        /// The scale of what the widget draws.
        /// </summary>
        public double ZoomScale
        {
            get => this.zoomScale;
            set
            {
                this.zoomScale = value;
                this.Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (var font = new Font(this.Font.FontFamily, (float)(this.Font.Size * this.zoomScale)))
            {
                foreach (var element in this.Instrument.Elements)
                {
                    if (element.Shown != null)
                    {
                        e.Graphics.DrawString(element.Shown, font, Brushes.White, (float)(element.X * this.zoomScale), (float)(element.Y * this.zoomScale));
                    }
                }
            }
        }

        #endregion
    }
}
