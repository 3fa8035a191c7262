/*
 * Tests the nav indicator end to end, each through a form started or launched as the base class
 * does on a fresh data folder. Values reach the form only through the memory map files, which Feed
 * fills as the simulator would, while Until pumps the form's timers until the change shows.
 * Settings go through the ini file: some tests write it before starting, and others read back what
 * the form saved. Elements are found by the decimal text of an id, so the expected ids must match
 * the names in the instrument stream.
 */
#region

using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

using MemoryMap;

using Utility;

using Xunit;

using Group = PerpetuumSoft.Instrumentation.Model.Group;
using Label = PerpetuumSoft.Instrumentation.Model.Label;

#endregion

/// <summary>
/// One test a job of ../shared/JOBS.md, through the form as Program creates it.
/// </summary>
public class JobTests : InstrumentTest
{
    /// <summary>
    /// The format that the bearing label's text is expected in, so expected numbers are formatted
    /// the same way.
    /// </summary>
    private const string Format = "1305640851";

    private Label Bearing => this.Element<Label>(1305640521);

    private Label Identifier => this.Element<Label>(1305640511);

    [Fact]
    public void StartRestoresTheSavedInstrumentAndOpensTheMaps()
    {
        // With the ini path already set before Start, the form is expected to keep it rather than
        // build one from the launch parameters.
        ApplicationSettings.iniPathInstrument = Ini("instrument.ini");
        IniFiles.WriteInstrumentIni("display", "left", "30");
        IniFiles.WriteInstrumentIni("display", "top", "40");
        IniFiles.WriteInstrumentIni("display", "autoPosition", "True");
        IniFiles.WriteInstrumentIni("zoom", "instrument", "1.5");

        this.Start();

        Assert.Equal(Ini("instrument.ini"), ApplicationSettings.iniPathInstrument);
        Assert.Equal(FormBorderStyle.None, this.form.FormBorderStyle);
        Assert.True(this.form.TopMost);
        Assert.Equal(new Point(30, 40), this.form.Location);
        // The saved zoom of 1.5 is expected to give a 300 by 300 window.
        Assert.Equal(new Size(300, 300), this.form.Size);
        Assert.True(((ToolStripMenuItem)this.menu.Items["autoPositionTool"]).Checked);
        Assert.True(File.Exists(Path.Combine(ApplicationSettings.dataFilePath, "NavigationData.map")));
    }

    [Fact]
    public void LaunchParametersSetTheInstrumentAndItsSettingsFile()
    {
        // The program's name comes first, then the seven instrument parameters; StartUp reads only
        // those, so the trailing "a" to "d" must change nothing.
        this.Launch("NavIndicator.exe", "Panel", "3", "True", "False", "1305640704", "True", "50", "a", "b", "c", "d");

        Assert.Equal(Ini("Panel" + StringLookup.df(1305640661) + "3.ini"), ApplicationSettings.iniPathInstrument);
        // The first launch parameter locks the instrument, which hides these menu items and
        // removes the context menu.
        Assert.False(this.menu.Items["closeTool"].Available);
        Assert.False(this.menu.Items["resetSizeToolStripSeparator"].Available);
        Assert.Null(this.Widget.ContextMenuStrip);
        Assert.False(this.Element<Group>(1305640460).Visible);
    }

    [Fact]
    public void BearingShowsWithSignalNoSignalTextWithoutAndOffFlagWithoutPower()
    {
        this.Start();

        Feed("N1RAD=95", "N1TFPilot=1", "AvionicsPowerOn=1");
        // Radial 95 is expected to show as the bearing 275, 180 more than the radial.
        Assert.True(Until(() => this.Bearing.Text == 275.0.ToString(Format)));
        Assert.False(this.Element<Group>(1305640883).Visible);

        Feed("N1TFPilot=0");
        Assert.True(Until(() => this.Bearing.Text == StringLookup.df(1305640857)));

        Feed("AvionicsPowerOn=0");
        Assert.True(Until(() => this.Element<Group>(1305640883).Visible));
    }

    [Fact]
    public void IdentifierFlashesLetterByLetterAndClearsWithoutSignal()
    {
        this.Start();
        Feed("N1ID=ABC", "N1TFPilot=1", "AvionicsPowerOn=1");

        // Flashed adds "|" and the text at each change, so "||A|B|C" means an empty identifier
        // followed by A, B and C one at a time. Contains allows for the cycle repeating within 7
        // s.
        Assert.Contains("||A|B|C", this.Flashed(7000));

        Feed("N1TFPilot=0");
        Until(() => this.Identifier.Text == string.Empty);
        // Once the text is empty, a lone "|" shows that it stayed empty for the whole 2 s.
        Assert.Equal("|", this.Flashed(2000));
    }

    [Fact]
    public void KnobPressesSwitchReceiverAndMode()
    {
        this.Start();
        Feed("N1RAD=95", "N2RAD=10", "N1TFPilot=1", "N2TFPilot=1", "N1ID=ABC", "N2ID=XYZ", "AvionicsPowerOn=1");
        Assert.True(Until(() => this.Bearing.Text == 275.0.ToString(Format)));

        Feed("ButtonPressed=" + StringLookup.df(1305640765));
        // After this press, receiver 2 is expected to be shown: radial 10 gives 190, and its
        // identifier starts flashing with X.
        Assert.True(Until(() => this.Bearing.Text == 190.0.ToString(Format)));
        Assert.Equal("X", this.Identifier.Text);

        Feed("ButtonPressed=" + StringLookup.df(1305640751));
        Assert.True(Until(() => this.Bearing.Text == 10.0.ToString(Format)));
        // The press must have been cleared from the map, so that it is taken only once.
        ButtonData.getButtonPress();
        Assert.Equal(string.Empty, ButtonData.data.ButtonPressed);
    }

    [Theory]
    [InlineData(1305640730, 1305640931, 1305640923)]
    [InlineData(1305640704, 1305640923, 1305640931)]
    public void NightLightingShowsTheChosenGroupWhileDark(int lighting, int chosen, int other)
    {
        InstrumentSettings.instrumentLighting = StringLookup.df(lighting);
        InstrumentSettings.enableNightMode = true;
        this.Start();

        Feed("IsDark=1");
        Assert.True(Until(() => this.Element<Group>(chosen).Visible));
        Assert.False(this.Element<Group>(other).Visible);

        Feed("IsDark=0");
        Assert.True(Until(() => !this.Element<Group>(chosen).Visible));
    }

    [Fact]
    public void WheelAndKeysZoomAndSaveTheZoom()
    {
        this.Start();

        // One wheel notch of 120 is expected to add 0.0075 to the zoom, and to resize the form and
        // the widget together.
        Raise(this.Widget, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 0, 0, 120));
        Assert.Equal(new Size(202, 202), this.form.Size);
        Assert.Equal(this.form.Size, this.Widget.Size);
        Assert.Equal(1.0075, this.Widget.ZoomScale, 6);

        Raise(this.Widget, "OnKeyDown", new KeyEventArgs(Keys.Add));
        // Keys.Add adds a further 0.0075, and the zoom is expected to be saved to the ini straight
        // away.
        Assert.Equal(1.015, double.Parse(IniFiles.ReadInstrumentIni("zoom", "instrument")), 6);

        Raise(this.Widget, "OnKeyDown", new KeyEventArgs(Keys.Subtract));
        Assert.Equal(1.0075, this.Widget.ZoomScale, 6);
    }

    [Fact]
    public void ContextMenuLocksTogglesBezelResetsSizeAndCloses()
    {
        this.Start();
        var heading = this.Element<Group>(1305640460);

        this.menu.Items["autoPositionTool"].PerformClick();
        Assert.Equal("True", IniFiles.ReadInstrumentIni("display", "autoPosition"));
        // With auto position on, the wheel is expected to leave the size at 200 by 200, and a left
        // press to refuse the move.
        Raise(this.Widget, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 0, 0, 120));
        Assert.Equal(new Size(200, 200), this.form.Size);
        Raise(this.Widget, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
        Assert.Equal(Cursors.No, Cursor.Current);

        this.menu.Items["BezelTool"].PerformClick();
        Assert.False(heading.Visible);
        Assert.Equal("False", IniFiles.ReadInstrumentIni("compassSettings", "EHSIcompMode"));
        this.menu.Items["BezelTool"].PerformClick();
        Assert.True(heading.Visible);
        // The second click is expected to leave no such key, so ReadInstrumentIni gives null.
        Assert.Null(IniFiles.ReadInstrumentIni("compassSettings", "EHSIcompMode"));

        Raise(this.Widget, "OnKeyDown", new KeyEventArgs(Keys.Add));
        // Reset size is expected to undo the Keys.Add zoom and return to 200 by 200.
        this.menu.Items["resetSizeTool"].PerformClick();
        Assert.Equal(new Size(200, 200), this.form.Size);

        this.menu.Items["closeTool"].PerformClick();
        Assert.True(this.form.IsDisposed);
    }

    [Fact]
    public void SettingsWrittenOnLosingFocusPutTheInstrumentBack()
    {
        this.Start();
        this.form.Location = new Point(50, 60);
        Raise(this.Widget, "OnKeyDown", new KeyEventArgs(Keys.Add));
        // Losing focus is expected to write the position and the zoom to the ini, which the second
        // Start reads back.
        Raise(this.form, "OnDeactivate", EventArgs.Empty);
        this.form.Dispose();

        this.Start();

        Assert.Equal(new Point(50, 60), this.form.Location);
        Assert.Equal(new Size(202, 202), this.form.Size);
    }

    [Fact]
    public void LeftPressOnTheUnlockedInstrumentHandsTheMoveToWindows()
    {
        this.Start();

        Raise(this.Widget, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));

        Assert.Equal(Cursors.Hand, Cursor.Current);
    }

    [Fact]
    public void UnlicensedInstrumentIsHiddenByTheTenMinuteHandler()
    {
        this.Start();
        Assert.False(InstrumentSettings.instrumentLicensed);
        Assert.True(this.Widget.Visible);

        // Runs the ten-minute handler at once through reflection instead of waiting for its timer.
        typeof(NavIndicatorForm).GetMethod("timedClose", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(this.form, new object[] { null, EventArgs.Empty });

        Assert.False(this.Widget.Visible);
    }
}
