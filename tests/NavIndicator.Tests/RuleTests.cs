/*
 * Checks the rules the instrument relies on: the ini store, the command-line order, the shared
 * memory maps, and the bearing, knob and identifier behaviour. The first three tests call the
 * static helpers directly. The rest call Start, then Feed values into the maps and poll with Until
 * until the shown elements or the map reach the expected state.
 */
#region

using System.IO;

using MemoryMap;

using Utility;

using Xunit;

using Label = PerpetuumSoft.Instrumentation.Model.Label;
using Slider = PerpetuumSoft.Instrumentation.Model.Slider;

#endregion

/// <summary>
/// The rules that the jobs rest on.
/// </summary>
public class RuleTests : InstrumentTest
{
    [Fact]
    public void IniGivesNullForWhatIsMissingAndANullKeyRemovesTheSection()
    {
        // The first read must find nothing, so the file from Ini starts without a display section
        // and the read returns null.
        ApplicationSettings.iniPathInstrument = Ini("rules.ini");
        Assert.Null(IniFiles.ReadInstrumentIni("display", "left"));

        IniFiles.WriteInstrumentIni("display", "left", "1");
        IniFiles.WriteInstrumentIni("compassSettings", "EHSIcompMode", "False");
        // Writing the same key again replaces its value instead of adding a second line, as the
        // final file content confirms.
        IniFiles.WriteInstrumentIni("display", "left", "2");
        Assert.Equal("2", IniFiles.ReadInstrumentIni("display", "left"));
        Assert.Null(IniFiles.ReadInstrumentIni("display", "top"));
        Assert.Null(IniFiles.ReadInstrumentIni("zoom", "left"));

        // A null key removes the whole section, leaving only the display section with its last
        // value.
        IniFiles.WriteInstrumentIni("compassSettings", null, null);
        Assert.Null(IniFiles.ReadInstrumentIni("compassSettings", "EHSIcompMode"));
        Assert.Equal(new[] { "[display]", "left=2" }, File.ReadAllLines(ApplicationSettings.iniPathInstrument));
    }

    [Fact]
    public void CommandLineSetsTheSettingsInTheLaunchersOrder()
    {
        // After the program name, the arguments follow the launcher's order: panel, number, lock,
        // bezel, lighting, night mode, read interval. The trailing entries are not checked.
        StartUp.parseCommandLine(new[] { "NavIndicator.exe", "Panel", "7", "True", "False", "1305640730", "True", "250", "x", "x", "x", "x" });

        Assert.Equal("Panel", InstrumentSettings.panelName);
        Assert.Equal("7", InstrumentSettings.instrumentNumber);
        Assert.True(InstrumentSettings.lockInstrument);
        Assert.False(InstrumentSettings.showBezel);
        Assert.Equal("1305640730", InstrumentSettings.instrumentLighting);
        Assert.True(InstrumentSettings.enableNightMode);
        Assert.Equal(250, InstrumentSettings.valueReadInterval);
    }

    [Fact]
    public void MapsKeepWhatIsWrittenAndAPressIsTakenOnce()
    {
        Feed("N2RAD=12.5", "N2ID=ABCDEFGH", "ButtonPressed=1305640765");
        NavigationData.openOrCreate();
        NavigationData.initialize();
        NavigationData.read();
        Assert.Equal(12.5, NavigationData.data.N2RAD);
        Assert.Equal("ABCDEFGH", NavigationData.data.N2ID);

        ButtonData.openOrCreate();
        ButtonData.initialize();
        ButtonData.getButtonPress();
        Assert.Equal("1305640765", ButtonData.data.ButtonPressed);
        // Removing the press clears it in the map, so reopening and reading again gives an empty
        // string rather than null.
        ButtonData.removeButtonPress();
        ButtonData.openOrCreate();
        ButtonData.initialize();
        ButtonData.getButtonPress();
        Assert.Equal(string.Empty, ButtonData.data.ButtonPressed);
    }

    [Theory]
    [InlineData(180, 360)]
    [InlineData(181, 1)]
    public void BearingIsTheRadialPlus180WithinOneTo360(double radial, double bearing)
    {
        this.Start();

        Feed("N1RAD=" + radial, "N1TFPilot=1", "AvionicsPowerOn=1");

        Assert.True(Until(() => this.Element<Label>(1305640521).Text == bearing.ToString("1305640851")));
    }

    [Fact]
    public void KnobPressesAreTakenButIgnoredWhileTheAvionicsAreOff()
    {
        this.Start();

        Feed("ButtonPressed=1305640765");

        // Wait until the instrument has taken the press, then check that the slider still reads 1
        // because the avionics are off.
        Assert.True(Until(() => { ButtonData.getButtonPress(); return ButtonData.data.ButtonPressed == string.Empty; }));
        Assert.Equal(1, this.Element<Slider>(1305640476).Value);
    }

    [Fact]
    public void APressOfAnotherNameStaysInTheMap()
    {
        this.Start();

        Feed("ButtonPressed=1305640999", "AvionicsPowerOn=1");
        // Until with a condition that never holds waits out its full 500 limit, giving the
        // instrument time to see the press.
        Until(() => false, 500);

        ButtonData.getButtonPress();
        Assert.Equal("1305640999", ButtonData.data.ButtonPressed);
    }

    [Fact]
    public void AnIdentifierShorterThanThreeLettersFlashesBlankForTheMissingLetter()
    {
        this.Start();
        Feed("N1ID=ABC", "N1TFPilot=1", "AvionicsPowerOn=1");
        // Wait until the first letter of ABC is shown, so the identifier is live before it
        // changes.
        Assert.True(Until(() => this.Element<Label>(1305640511).Text == "A"));

        Feed("N1ID=XY");

        // With only two letters, the third slot flashes blank, so X and Y appear between
        // separators and the old C must not linger.
        var shown = this.Flashed(7000);
        Assert.Contains("|X|Y|", shown);
        Assert.DoesNotContain("C", shown);
    }
}
