#region

using System.ComponentModel;
using System.Windows.Forms;

using PerpetuumSoft.Instrumentation.Model;
using PerpetuumSoft.Instrumentation.Windows.Forms;

using Utility;

using Label = PerpetuumSoft.Instrumentation.Model.Label;

#endregion

public sealed partial class NavIndicatorForm
{
    /// <summary>
    /// Finishes resource management manually; for example, closing files.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (this.components != null))
        {
            this.components.Dispose();
        }

        base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Sets up the instrument widget, the contextual menu with its buttons in order, and the timers.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new Container();
        ComponentResourceManager resources = new ComponentResourceManager(typeof(NavIndicatorForm));
        this.widget1 = new IndicatorWidget();
        this.rightClickToolStrip = new ContextMenuStrip(this.components);
        this.autoPosition = new ToolStripMenuItem();
        this.bezelTool = new ToolStripMenuItem();
        this.bezelToolStripSeparator = new ToolStripSeparator();
        this.resetSizeTool = new ToolStripMenuItem();
        this.resetSizeToolStripSeparator = new ToolStripSeparator();
        this.closeTool = new ToolStripMenuItem();
        this.updateTimer = new Timer(this.components);
        this.nmTimer = new Timer(this.components);
        this.rightClickToolStrip.SuspendLayout();
        this.SuspendLayout();
        
        // 
        // widget1
        // 
        this.widget1.AutoValidate = AutoValidate.EnablePreventFocusChange;
        this.widget1.ContextMenuStrip = this.rightClickToolStrip;
        this.widget1.Cursor = Cursors.Default;
        this.widget1.HideFocusRectangle = true;
        this.widget1.InstrumentationStream = resources.GetString("widget1.InstrumentationStream");
        this.widget1.Location = new System.Drawing.Point(0, 0);
        this.widget1.Maximum = 0D;
        this.widget1.Minimum = 0D;
        this.widget1.Name = "widget1";
        this.widget1.Size = new System.Drawing.Size(200, 200);
        this.widget1.TabIndex = 1;
        this.widget1.KeyDown += this.MainForm_KeyDown;
        this.widget1.MouseDown += this.Widget1_MouseDown;
        this.widget1.MouseUp += this.Widget1_MouseUp;
        
        // 
        // rightClickToolStrip
        // 
        this.rightClickToolStrip.Font = new System.Drawing.Font("Segoe UI", 9F);
        this.rightClickToolStrip.Items.AddRange(new ToolStripItem[]
                                                    {
                                                        this.autoPosition,
                                                        this.bezelTool,
                                                        this.bezelToolStripSeparator,
                                                        this.resetSizeTool,
                                                        this.resetSizeToolStripSeparator,
                                                        this.closeTool
                                                    });
        this.rightClickToolStrip.Name = "rightClickToolStrip";
        this.rightClickToolStrip.Size = new System.Drawing.Size(186, 104);
        
        // 
        // positionTool
        // 
        this.autoPosition.CheckOnClick = true;
        this.autoPosition.Image = (System.Drawing.Image)resources.GetObject("autoPosition.Image");
        this.autoPosition.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.autoPosition.Name = "autoPositionTool";
        this.autoPosition.Size = new System.Drawing.Size(185, 22);
        this.autoPosition.Text = "&Lock Instrument";
        this.autoPosition.ToolTipText = "Lock Instrument position and size.";
        this.autoPosition.Click += this.LockInstrument;
        
        // 
        // bezelTool
        // 
        this.bezelTool.CheckOnClick = true;
        this.bezelTool.Image = (System.Drawing.Image)resources.GetObject("bezelTool.Image");
        this.bezelTool.Name = "BezelTool";
        this.bezelTool.Size = new System.Drawing.Size(185, 22);
        this.bezelTool.Text = "Hide Bezel";
        this.bezelTool.Click += this.BezelVisibleChange;
        
        // 
        // bezelToolStripSeparator
        // 
        this.bezelToolStripSeparator.Name = "bezelToolStripSeparator";
        this.bezelToolStripSeparator.Size = new System.Drawing.Size(182, 6);
        
        // 
        // resetSizeTool
        // 
        this.resetSizeTool.Image = (System.Drawing.Image)resources.GetObject("resetSizeTool.Image");
        this.resetSizeTool.Name = "resetSizeTool";
        this.resetSizeTool.Size = new System.Drawing.Size(185, 22);
        this.resetSizeTool.Text = "Reset Instrument Size";
        this.resetSizeTool.Click += this.ResetInstrumentSize;
        
        // 
        // resetSizeToolStripSeparator
        // 
        this.resetSizeToolStripSeparator.Name = "resetSizeToolStripSeparator";
        this.resetSizeToolStripSeparator.Size = new System.Drawing.Size(182, 6);
        
        // 
        // closeTool
        // 
        this.closeTool.Image = (System.Drawing.Image)resources.GetObject("closeTool.Image");
        this.closeTool.Name = "closeTool";
        this.closeTool.Size = new System.Drawing.Size(185, 22);
        this.closeTool.Text = "Close Instrument";
        this.closeTool.ToolTipText = "Close Instrument";
        this.closeTool.Click += this.CloseInstrument;
        
        // 
        // updateTimer
        // 
        this.updateTimer.Tick += this.ReadMemoryMap;
        
        // 
        // nmTimer
        // 
        this.nmTimer.Enabled = true;
        this.nmTimer.Interval = 1500;
        this.nmTimer.Tick += this.FlashMorseID;
        
        // 
        // MainForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.BackColor = System.Drawing.Color.DarkSlateGray;
        this.ClientSize = new System.Drawing.Size(200, 200);
        this.ControlBox = false;
        this.Controls.Add(this.widget1);
        this.DoubleBuffered = true;
        this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        this.ForeColor = System.Drawing.SystemColors.ControlText;
        this.FormBorderStyle = FormBorderStyle.None;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "MainForm";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = FormStartPosition.Manual;
        this.TopMost = true;
        this.TransparencyKey = System.Drawing.Color.DarkSlateGray;
        this.Deactivate += this.LostFocusWriteSettings;
        this.Load += this.Initialize;
        this.KeyDown += this.MainForm_KeyDown;
        this.MouseDown += this.Widget1_MouseDown;
        this.MouseUp += this.Widget1_MouseUp;
        this.rightClickToolStrip.ResumeLayout(false);
        this.ResumeLayout(false);
    }

    #endregion

    #region Fields

#pragma warning disable IDE1006 // Naming Styles
    private IContainer components;
    private PerpetuumSoft.Instrumentation.Model.Group headingGroup;
    private PerpetuumSoft.Instrumentation.Model.Group radialGroup;
    private PerpetuumSoft.Instrumentation.Model.Group backRMIr;
    private PerpetuumSoft.Instrumentation.Model.Group offFlagGroup;
    private Label rmi_Angle;
    private Label morse_ID2;
    private Slider navSelectKnob;
    private Slider modeKnob;
    private PerpetuumSoft.Instrumentation.Windows.Forms.IndicatorWidget widget1;
    private Timer updateTimer;
    private ContextMenuStrip rightClickToolStrip;
    private ToolStripMenuItem bezelTool;
    private ToolStripMenuItem resetSizeTool;
    private ToolStripMenuItem closeTool;
    private ToolStripMenuItem autoPosition;
    private ToolStripSeparator resetSizeToolStripSeparator;
    private ToolStripSeparator bezelToolStripSeparator;
    private bool instrumentLocked;
    private bool avionicsPowered;
    private int morseStep;
    private double zoom = 1;
    private string morseID = string.Empty;
    private string id1 = string.Empty;
    private string id2 = string.Empty;
    private string id3 = string.Empty;
    private int rmiPilot = 1;
    private string rmi_Mode = StringLookup.df(1305640700);
    private double nav1Bearing;
    private double nav2Bearing;
    private string id1Temp = string.Empty;
    private string id2Temp = string.Empty;
    private Timer nmTimer;

    #endregion
}
