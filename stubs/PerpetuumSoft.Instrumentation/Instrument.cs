// Stand-in for PerpetuumSoft Instrumentation's instrument model: the elements that the stream
// describes, found by name.

#region

using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

#endregion

namespace PerpetuumSoft.Instrumentation.Model
{
    /// <summary>
    /// The instrument that a widget shows.
    /// </summary>
    public class Instrument
    {
        #region Fields

        private readonly Control widget;

        #endregion

        #region Methods

        internal Instrument(Control widget)
        {
            this.widget = widget;
        }

        internal List<Element> Elements { get; } = new List<Element>();

        /// <summary>
        /// Gives the element of that name, or null.
        /// </summary>
        public object GetObject(string name)
        {
            return this.Elements.FirstOrDefault(element => element.Name == name);
        }

        /// <summary>
        /// Redraws the widget.
        /// </summary>
        public void Recalculate()
        {
            this.widget.Invalidate();
        }

        /// <summary>
        /// Loads the elements from the stream: one XML element each (label, group or slider) with
        /// its name, place (x, y), caption and a slider's start value.
        /// </summary>
        internal void Load(string stream)
        {
            this.Elements.Clear();
            foreach (var node in XElement.Parse(stream).Elements())
            {
                var kind = node.Name.LocalName;
                var element = kind == "label" ? new Label() : kind == "group" ? new Group() : (Element)new Slider((double?)node.Attribute("value") ?? 0);
                element.Name = (string)node.Attribute("name");
                element.Caption = (string)node.Attribute("caption");
                element.X = (double?)node.Attribute("x") ?? 0;
                element.Y = (double?)node.Attribute("y") ?? 0;
                element.Instrument = this;
                this.Elements.Add(element);
            }
        }

        #endregion
    }

    /// <summary>
    /// An element of the instrument.
    /// </summary>
    public abstract class Element
    {
        internal string Name { get; set; }

        internal string Caption { get; set; }

        internal double X { get; set; }

        internal double Y { get; set; }

        internal Instrument Instrument { get; set; }

        /// <summary>
        /// What the widget draws of the element, or null.
        /// </summary>
        internal abstract string Shown { get; }
    }

    /// <summary>
    /// A text of the instrument.
    /// </summary>
    public class Label : Element
    {
        private string text = string.Empty;

        public string Text
        {
            get => this.text;
            set
            {
                this.text = value;
                this.Instrument.Recalculate();
            }
        }

        internal override string Shown => this.text;
    }

    /// <summary>
    /// A part of the instrument that is shown or hidden as one; here drawn as its caption.
    /// </summary>
    public class Group : Element
    {
        private bool visible = true;

        public bool Visible
        {
            get => this.visible;
            set
            {
                this.visible = value;
                this.Instrument.Recalculate();
            }
        }

        internal override string Shown => this.visible ? this.Caption : null;
    }

    /// <summary>
    /// A knob of the instrument; it turns only when its Value is set.
    /// </summary>
    public class Slider : Element
    {
        private double value;

        internal Slider(double value)
        {
            this.value = value;
        }

        public event System.EventHandler ValueChanged;

        public double Value
        {
            get => this.value;
            set
            {
                if (this.value != value)
                {
                    this.value = value;
                    this.ValueChanged?.Invoke(this, System.EventArgs.Empty);
                }
            }
        }

        internal override string Shown => null;
    }
}
