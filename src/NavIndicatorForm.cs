/*
 * Runs a borderless, always-on-top navigation instrument that reads shared-memory flight data on a
 * timer and shows a bearing readout and a flashing station identifier. The constructor picks the
 * ini file path from the command line. Load (Initialize) then binds named parts of the instrument
 * model, applies the saved bezel, position and zoom, opens the memory maps and starts the timers.
 * Each update tick reads the maps, stores bearings and identifiers in fields, refreshes the
 * identifier and readout, and handles knob button presses; a separate 1.5-second timer cycles the
 * identifier characters. Screen, position, lock state and zoom are saved to the instrument ini on
 * zoom changes and when the form deactivates.
 */
#region

using System;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using MemoryMap;

using PerpetuumSoft.Instrumentation.Model;
using PerpetuumSoft.Instrumentation.Windows.Forms;

using Utility;

using Application = System.Windows.Forms.Application;
using Group = PerpetuumSoft.Instrumentation.Model.Group;
using Label = PerpetuumSoft.Instrumentation.Model.Label;

#endregion
#pragma warning disable IDE1006 // Naming Styles
public sealed partial class NavIndicatorForm : System.Windows.Forms.Form
{
#region Methods

    /// <summary>
    /// Instruments Constructor method. Runs on Startup. Parses the command line and sets the file path to the instrument ini.
    /// </summary>
    public NavIndicatorForm()
    {
        this.InitializeComponent();

            // The commandLineArgs field initializer has already run at this point, and its array
            // includes the executable path, so 12 or more entries selects the per-panel ini named
            // from the parsed panel name and instrument number.
            if (this.commandLineArgs.Length >= 12)
            {
                StartUp.parseCommandLine(this.commandLineArgs);
                ApplicationSettings.iniPathInstrument = ApplicationSettings.dataFilePath + "\\Instruments\\" + InstrumentSettings.panelName + StringLookup.df(1305640661) + InstrumentSettings.instrumentNumber + ".ini";
                // When launched with the full argument set, the menu loses its Close item and the
                // separator above it, so the instrument cannot be closed from its own menu.
                this.closeTool.Visible = false;
                this.resetSizeToolStripSeparator.Visible = false;

                if (InstrumentSettings.lockInstrument)
                {
                    this.widget1.ContextMenu = null;
                }
            }
            else
            {
            // Without enough arguments, every instance shares one fixed ini file under the
            // Instruments folder.
            ApplicationSettings.iniPathInstrument = ApplicationSettings.dataFilePath + "\\Instruments\\instrument.ini";
            }

        if (!InstrumentSettings.instrumentLicensed)
        {
            // The timer is started here and never stopped, so it keeps ticking; each tick only
            // hides the widget again, which has no further effect after the first.
            System.Windows.Forms.Timer closeForm = new System.Windows.Forms.Timer();
            closeForm.Tick += new System.EventHandler(this.timedClose);
            closeForm.Interval = 600000; //10 min
            closeForm.Enabled = true;
        }

        this.widget1.MouseWheel += this.Instrument_MouseWheel;
    }

    private void timedClose(object sender, EventArgs e)
    {
        this.widget1.Visible = false;
    }

    public string[] commandLineArgs = Environment.GetCommandLineArgs();

    /// <summary>
    /// Sets instrument size to a multiple of the zoom factor and applies the zoom to the instrument.
    /// </summary>
    /// <param name="zoomNum">The desired zoom multiplication value.</param>
    private void ZoomInstrument(double zoomNum)
    {
        // Both sides derive from the 200-pixel base size. For example, zoom 1.0075 gives 201.5,
        // which Math.Round (round half to even) turns into 202.
        this.Size = new Size((int)Math.Round(200 * zoomNum), (int)Math.Round(200 * zoomNum));
        this.widget1.Size = this.Size;
        this.widget1.ZoomScale = zoomNum;
    }

    /// <summary>
    /// Adjusts Instrument zoom factor with the mouse wheel.
    /// </summary>
    private void Instrument_MouseWheel(object sender, MouseEventArgs e)
    {
        if (!this.instrumentLocked)
        {
            // A standard wheel notch has a Delta of 120, so one notch changes zoom by 120/1000/16
            // = 0.0075, the same step the plus and minus keys use. The new zoom is saved right
            // away.
            this.zoom += e.Delta / 1000.0 / 16;
            this.ZoomInstrument(this.zoom);
            this.WriteSettings();
        }
    }

    private void MainForm_KeyDown(object sender, KeyEventArgs e)
    {
        // Any key other than numeric-pad plus or minus leaves zoomFactor at 0, yet the form is
        // still resized to the current zoom and the settings are rewritten.
        double zoomFactor = 0;

        if (e.KeyCode == Keys.Add)
        {
            zoomFactor = 0.0075;
        }
        else if (e.KeyCode == Keys.Subtract)
        {
            zoomFactor = -0.0075;
        }
        this.zoom += zoomFactor;
        this.ZoomInstrument(this.zoom);
        this.WriteSettings();
    }

    /// <summary>
    /// Writes the settings for the instrument to the instrument.ini file.
    /// </summary>
    private void WriteSettings()
    {
        // The position is stored relative to the screen the form is on, together with that
        // screen's index, so ReadSettings can place it on the same monitor. For example, a form at
        // X 1930 on a screen whose bounds start at 1920 saves left as 10.
        var fScreen = Screen.FromControl(this);
        var scrnNum = System.Array.IndexOf(Screen.AllScreens, fScreen);

        // These take offset of screen into account to determine screen scaling
        var loffset = fScreen.Bounds.X;
        var toffset = fScreen.Bounds.Y;
        var x1 = this.Location.X - loffset;
        var y1 = this.Location.Y - toffset;

        IniFiles.WriteInstrumentIni("display", "screen", scrnNum.ToString());
        IniFiles.WriteInstrumentIni("display", "left", x1.ToString());
        IniFiles.WriteInstrumentIni("display", "top", y1.ToString());
        IniFiles.WriteInstrumentIni("display", "autoPosition", this.autoPosition.Checked.ToString());
        IniFiles.WriteInstrumentIni("zoom", "instrument", this.zoom.ToString());
    }

    /// <summary>
    /// Reads in the instrument settings from the Instrument.ini. If file is not present uses preset default settings.
    /// </summary>
    private void ReadSettings()
    {
        // Position is restored only when a saved left value exists. A present left value assumes
        // top is also present, and int.Parse throws on text that is not a number. Without saved
        // settings only the default zoom of 1 is applied.
        if (IniFiles.ReadInstrumentIni("display", "left") != null)
        {
            var screenNumb = 0;
            if (IniFiles.ReadInstrumentIni("display", "screen") != null)
            {
                screenNumb = int.Parse(IniFiles.ReadInstrumentIni("display", "screen"));
            }

            // rollback to default if monitor is not active
            if (screenNumb > Screen.AllScreens.Count() - 1)
            {
                // A saved index past the current screen count, such as 2 with two monitors, falls
                // back to the first entry of Screen.AllScreens, keeping the saved offsets.
                screenNumb = 0;
            }

            var offsetScreen = Screen.AllScreens[screenNumb];

            // These take offset of screen into account to set instrument position
            var loffset = offsetScreen.Bounds.X;
            var toffset = offsetScreen.Bounds.Y;
            var setLeft = int.Parse(IniFiles.ReadInstrumentIni("display", "left")) + loffset;
            var setTop = int.Parse(IniFiles.ReadInstrumentIni("display", "top")) + toffset;
            this.Location = new Point(setLeft, setTop);

            if (IniFiles.ReadInstrumentIni("display", "autoPosition") != null)
            {
                // The global lock setting forces the lock on whatever the ini says; the menu check
                // then mirrors the combined result.
                this.instrumentLocked = bool.Parse(IniFiles.ReadInstrumentIni("display", "autoPosition"))
                                        || InstrumentSettings.lockInstrument;
            }
            else
            {
                this.instrumentLocked = false;
            }

            this.autoPosition.Checked = this.instrumentLocked;

            if (IniFiles.ReadInstrumentIni("zoom", "instrument") != null)
            {
                this.zoom = double.Parse(IniFiles.ReadInstrumentIni("zoom", "instrument"));
            }
        }

        this.ZoomInstrument(this.zoom);
    }

    private void UpdateID()
    {
        // rmiPilot selects which receiver's identifier is shown: 1 uses nav 1, any other value
        // uses nav 2.
        if (this.rmiPilot == 1)
        {
            if (MemoryMap.NavigationData.data.N1TFPilot > 0)
            {
                // The characters are rebuilt only when the identifier changes, so FlashMorseID's
                // sequence is not restarted on every tick. If the new identifier is empty, morseID
                // becomes empty and FlashMorseID clears the text on its next tick.
                if (this.morseID != this.id1Temp)
                {
                    this.morseID = this.id1Temp;

                    if (this.id1Temp != string.Empty)
                    {
                        // Only the first three characters are flashed; a missing one flashes
                        // as blank.
                        this.id1 = this.id1Temp.Substring(0, 1);
                        this.id2 = this.id1Temp.Length > 1 ? this.id1Temp.Substring(1, 1) : string.Empty;
                        this.id3 = this.id1Temp.Length > 2 ? this.id1Temp.Substring(2, 1) : string.Empty;
                        this.morse_ID2.Text = this.id1;
                    }
                }
            }
            else
            {
                this.morse_ID2.Text = string.Empty;
                this.morseID = string.Empty;
            }
        }
        else
        {
            // This branch repeats the nav 1 logic using the nav 2 frequency and identifier.
            if (MemoryMap.NavigationData.data.N2TFPilot > 0)
            {
                if (this.morseID != this.id2Temp)
                {
                    this.morseID = this.id2Temp;

                    if (this.id2Temp != string.Empty)
                    {
                        this.id1 = this.id2Temp.Substring(0, 1);
                        this.id2 = this.id2Temp.Length > 1 ? this.id2Temp.Substring(1, 1) : string.Empty;
                        this.id3 = this.id2Temp.Length > 2 ? this.id2Temp.Substring(2, 1) : string.Empty;
                        this.morse_ID2.Text = this.id1;
                    }
                }
            }
            else
            {
                this.morse_ID2.Text = string.Empty;
                this.morseID = string.Empty;
            }
        }
    }

    private void UpdateDisplay()
    {
        // The readout shows the stored bearing in the mode that matches rmi_Mode's initial value,
        // and the reversed bearing in the other mode. When the selected receiver's frequency is
        // not above zero, a fixed lookup text is shown instead.
        if (this.rmiPilot == 1)
        {
            if (MemoryMap.NavigationData.data.N1TFPilot > 0)
            {
                if (this.rmi_Mode == StringLookup.df(1305640700))
                {
                    this.rmi_Angle.Text = this.nav1Bearing.ToString(StringLookup.df(1305640851));
                }
                else
                {
                    // nav1Bearing already carries +180 from ReadMemoryMap, so adding 180 again gives
                    // back the rounded raw radial. For example, a raw 90 is stored as 270, and
                    // 270+180=450 wraps to 90. Because the test is `>`, a result of exactly 360
                    // stays 360 rather than becoming 0.
                    double fixnorth = this.nav1Bearing + 180.0;
                    if (fixnorth > 360)
                    {
                        fixnorth = fixnorth - 360;
                    }

                    this.rmi_Angle.Text = fixnorth.ToString(StringLookup.df(1305640851));
                }
            }
            else
            {
                this.rmi_Angle.Text = StringLookup.df(1305640857);
            }
        }
        else
        {
            if (MemoryMap.NavigationData.data.N2TFPilot > 0)
            {
                if (this.rmi_Mode == StringLookup.df(1305640700))
                {
                    this.rmi_Angle.Text = this.nav2Bearing.ToString(StringLookup.df(1305640851));
                }
                else
                {
                    double fixnorth = this.nav2Bearing + 180.0;
                    if (fixnorth > 360)
                    {
                        fixnorth = fixnorth - 360;
                    }

                    this.rmi_Angle.Text = fixnorth.ToString(StringLookup.df(1305640851));
                }
            }
            else
            {
                this.rmi_Angle.Text = StringLookup.df(1305640857);
            }
        }
    }

    private void UpdateMode()
    {
        // A saved bezel choice in the ini overrides InstrumentSettings.showBezel and leaves the
        // menu item checked; without one, the default applies and the item is unchecked.
        // Convert.ToBoolean throws if the stored text is not a boolean word.
        if (IniFiles.ReadInstrumentIni("compassSettings", "EHSIcompMode") != null)
        {
            this.headingGroup.Visible = Convert.ToBoolean(IniFiles.ReadInstrumentIni("compassSettings", "EHSIcompMode"));

            if (!this.headingGroup.Visible)
            {
                this.bezelTool.Text = "Hide Bezel";
            }
            else
            {
                this.bezelTool.Text = StringLookup.df(1305640769);
            }

            this.bezelTool.Checked = true;
        }
        else
        {
            this.headingGroup.Visible = InstrumentSettings.showBezel;

            if (this.headingGroup.Visible)
            {
                this.bezelTool.Text = "Hide Bezel";
            }
            else
            {
                this.bezelTool.Text = StringLookup.df(1305640769);
            }

            this.bezelTool.Checked = false;
        }

        // Recalculate makes the instrument model apply the visibility and text changes made above.
        this.widget1.Instrument.Recalculate();
    }

    /// <summary>
    /// Sets pointer to memory map to allow for data to be used by the instrument.
    /// </summary>
    private void OpenMemoryMap()
    {
        // Each map is opened and then initialized, and this has to happen before Initialize
        // enables updateTimer, because ReadMemoryMap reads all four maps.
        NavigationData.openOrCreate();
        NavigationData.initialize();
        EnviroData.openOrCreate();
        EnviroData.initialize();
        AcfSystemsData.openOrCreate();
        AcfSystemsData.initialize();
        ButtonData.openOrCreate();
        ButtonData.initialize();
    }

    private void Widget1_MouseDown(object sender, MouseEventArgs e)
    {
        if (e.Button == MouseButtons.Left)
        {
            if (this.instrumentLocked)
            {
                // A locked instrument cannot be dragged; the left press only changes the cursor.
                Cursor.Current = Cursors.No;
            }
            else
            {
                Cursor.Current = Cursors.Hand;
                // Releasing the mouse capture and sending WM_NCLBUTTONDOWN (0xA1) with HTCAPTION
                // (2) makes Windows treat the press as one on a title bar, so the borderless form
                // is dragged by the system.
                ReleaseCapture();
                SendMessage(this.Handle, 0xA1, 0x2, 0);
            }
        }
    }

    [DllImport("user32.dll")]
    public static extern int SendMessage(IntPtr hWnd, int m, int w, int l);

    [DllImport("user32.dll")]
    public static extern bool ReleaseCapture();

    /// <summary>
    /// Saves instrument settings when focus is lost.
    /// </summary>
    private void LostFocusWriteSettings(object sender, EventArgs e)
    {
        this.WriteSettings();
    }

    private void Widget1_MouseUp(object sender, MouseEventArgs e)
    {
        Cursor = Cursors.Default;
    }

    private void LockInstrument(object sender, EventArgs e)
    {
        // The lock is saved at once and also takes effect at once for dragging and wheel zoom;
        // WriteSettings stores the same key again later.
        IniFiles.WriteInstrumentIni("display", "autoPosition", this.autoPosition.Checked.ToString());
        this.instrumentLocked = this.autoPosition.Checked;
    }

    private void BezelVisibleChange(object sender, EventArgs e)
    {
        // The branch is chosen from the item's checked state combined with its current text. After
        // the ini is written, UpdateMode reads it back and sets the bezel visibility, the item's
        // text and its check state.
        if (this.bezelTool.Checked && this.bezelTool.Text == "Hide Bezel")
        {
            IniFiles.WriteInstrumentIni("compassSettings", "EHSIcompMode", false.ToString());
        }
        else if (this.bezelTool.Checked && this.bezelTool.Text == StringLookup.df(1305640769))
        {
            IniFiles.WriteInstrumentIni("compassSettings", "EHSIcompMode", true.ToString());
        }
        else
        {
            IniFiles.WriteInstrumentIni("compassSettings", null, null);
        }

        this.UpdateMode();
    }

    private void ResetInstrumentSize(object sender, EventArgs e)
    {
        // Only the size is reset here; the new zoom reaches the ini the next time WriteSettings
        // runs, for example when the form deactivates.
        this.zoom = 1.0;
        this.ZoomInstrument(this.zoom);
    }

    private void CloseInstrument(object sender, EventArgs e)
    {
        this.Close();
    }

    private void KnobValueToggle(string keyPressed)
    {
        // Key presses are ignored while avionics power is off. The nav select knob alternates
        // between 1 and 2, and the mode knob between 1 and 0. The ValueChanged handlers hooked in
        // Initialize react to these values.
        if (this.avionicsPowered)
        {
            if (keyPressed == StringLookup.df(1305640765))
            {
                if (this.navSelectKnob.Value == 1)
                {
                    this.navSelectKnob.Value = 2;
                }
                else
                {
                    this.navSelectKnob.Value = 1;
                }
            }
            else if (keyPressed == StringLookup.df(1305640751))
            {
                if (this.modeKnob.Value == 1)
                {
                    this.modeKnob.Value = 0;
                }
                else
                {
                    this.modeKnob.Value = 1;
                }
            }
        }
    }

    private void ReadMemoryMap(object sender, EventArgs e)
    {
        // Only these two button names are handled; any other pending press is left untouched in
        // ButtonData.
        string[] mapButtons = { StringLookup.df(1305640765), StringLookup.df(1305640751) };

        try
        {
            MemoryMap.EnviroData.read();
            MemoryMap.NavigationData.read();
            MemoryMap.AcfSystemsData.read();

            double bearing = 0.0;

            if (MemoryMap.AcfSystemsData.data.AvionicsPowerOn > 0)
            {
                // The radial is rounded and then 180 degrees is added, wrapping only above 360. A
                // raw 270.4 becomes 270 + 180 = 450, which is stored as 90; a raw 180 becomes
                // exactly 360 and stays 360.
                bearing = Math.Round(MemoryMap.NavigationData.data.N1RAD) + 180.0;
                if (bearing > 360)
                {
                    bearing = bearing - 360;
                }

                this.nav1Bearing = bearing;

                bearing = Math.Round(MemoryMap.NavigationData.data.N2RAD)+180.0;
                if (bearing > 360)
                {
                    bearing = bearing - 360;
                }
                this.nav2Bearing = bearing;
                this.id1Temp = MemoryMap.NavigationData.data.N1ID;
                this.id2Temp = MemoryMap.NavigationData.data.N2ID;

                this.avionicsPowered = true;
                // The off flag is shown exactly when avionics power is off. Bearings and
                // identifiers are refreshed only while powered; otherwise the last values are
                // kept.
                this.offFlagGroup.Visible = !this.avionicsPowered;

                this.UpdateID();
                this.UpdateDisplay();
            }
            else
            {
                this.avionicsPowered = false;
                this.offFlagGroup.Visible = !this.avionicsPowered;
            }

            MemoryMap.ButtonData.getButtonPress();

            if (mapButtons.Contains(MemoryMap.ButtonData.data.ButtonPressed))
            {
                this.KnobValueToggle(MemoryMap.ButtonData.data.ButtonPressed);
                // The press is removed after it is handled, so the same press does not toggle the
                // knob again on the next tick.
                MemoryMap.ButtonData.removeButtonPress();
            }

            // The lighting setting decides which group is used as the night overlay. That group is
            // shown only while the environment reports darkness and night mode is enabled.
            if (InstrumentSettings.instrumentLighting == StringLookup.df(1305640730))
            {
                this.radialGroup.Visible = (MemoryMap.EnviroData.data.IsDark > 0 && InstrumentSettings.enableNightMode);
            }
            else if (InstrumentSettings.instrumentLighting == StringLookup.df(1305640704))
            {
                this.backRMIr.Visible = (MemoryMap.EnviroData.data.IsDark > 0 && InstrumentSettings.enableNightMode);
            }
        }
        catch
        {
        }
    }

    private void Initialize(object sender, EventArgs e)
    {
        // Parts are looked up by name in the loaded instrument model. A part that is missing or of
        // another type becomes null through the as cast, and the lines that use it would then
        // throw.
        this.rmi_Angle = this.widget1.Instrument.GetObject(StringLookup.df(1305640521)) as Label;
        this.morse_ID2 = this.widget1.Instrument.GetObject(StringLookup.df(1305640511)) as Label;
        this.modeKnob = this.widget1.Instrument.GetObject(StringLookup.df(1305640492)) as Slider;
        this.navSelectKnob = this.widget1.Instrument.GetObject(StringLookup.df(1305640476)) as Slider;
        this.headingGroup = this.widget1.Instrument.GetObject(StringLookup.df(1305640460)) as Group;
        this.radialGroup = this.widget1.Instrument.GetObject(StringLookup.df(1305640931)) as Group;
        this.backRMIr = this.widget1.Instrument.GetObject(StringLookup.df(1305640923)) as Group;
        this.offFlagGroup = this.widget1.Instrument.GetObject(StringLookup.df(1305640883)) as Group;

        this.radialGroup.Visible = false;
        this.backRMIr.Visible = false;

        this.modeKnob.ValueChanged += this.modeChange;
        this.navSelectKnob.ValueChanged += this.navSelectChange;

        // UpdateMode and ReadSettings read the ini whose path the constructor set. The memory maps
        // are opened before the timers start so the first tick has data to read.
        this.UpdateMode();
        this.ReadSettings();
        this.OpenMemoryMap();

        if (InstrumentSettings.lockInstrument)
        {
            this.widget1.ContextMenuStrip = null;
        }

        // Timer.Interval must be positive, so the configured read interval has to be at least 1
        // millisecond or this line throws.
        this.updateTimer.Interval = InstrumentSettings.valueReadInterval;
        this.updateTimer.Enabled = true;
        this.nmTimer.Enabled = true;
    }

    private void modeChange(object sender, EventArgs e)
    {
        // A mode knob value of 1 restores rmi_Mode's initial value, which UpdateDisplay treats as
        // the direct-bearing mode; any other value selects the reversed display.
        if (this.modeKnob.Value == 1)
        {
            this.rmi_Mode = StringLookup.df(1305640700);
        }
        else
        {
            this.rmi_Mode = StringLookup.df(1305640870);
        }
        this.UpdateDisplay();
    }

    private void navSelectChange(object sender, EventArgs e)
    {
        // The knob value is truncated to an int; 1 selects nav 1 and any other value selects nav 2
        // in UpdateID and UpdateDisplay.
        this.rmiPilot = (int)this.navSelectKnob.Value;
        this.UpdateID();
        this.UpdateDisplay();
    }

    private void FlashMorseID(object sender, EventArgs e)
    {
        // At the designer's 1500 ms interval the four steps (blank, first, second, third
        // character) repeat every 6 seconds. Losing power or the identifier resets the sequence to
        // the blank step and replaces the bearing readout with the fixed lookup text.
        if (this.avionicsPowered && this.morseID != string.Empty)
        {
            if (this.morseStep == 0)
            {
                this.morse_ID2.Text = string.Empty;
                this.morseStep++;
            }
            else if (this.morseStep == 1)
            {
                this.morse_ID2.Text = this.id1;
                this.morseStep++;
            }
            else if (this.morseStep == 2)
            {
                this.morse_ID2.Text = this.id2;
                this.widget1.Instrument.Recalculate();
                this.morseStep++;
            }
            else if (this.morseStep == 3)
            {
                this.morse_ID2.Text = this.id3;
                this.widget1.Instrument.Recalculate();
                this.morseStep = 0;
            }
        }
        else
        {
            this.rmi_Angle.Text = StringLookup.df(1305640857);
            this.morse_ID2.Text = string.Empty;
            this.morseStep = 0;
        }
    }

    #endregion
}
#pragma warning restore IDE1006 // Naming Styles
