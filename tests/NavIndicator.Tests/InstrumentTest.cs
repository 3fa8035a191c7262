#region

using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

using PerpetuumSoft.Instrumentation.Windows.Forms;

using Utility;

using Xunit;

#endregion

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the instrument as Program does, on a fresh data folder, and lets its timers run.
/// </summary>
public abstract class InstrumentTest : IDisposable
{
    protected NavIndicatorForm form;

    protected ContextMenuStrip menu;

    protected InstrumentTest()
    {
        ApplicationSettings.dataFilePath = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
        InstrumentSettings.lockInstrument = false;
        InstrumentSettings.showBezel = true;
        InstrumentSettings.instrumentLighting = null;
        InstrumentSettings.enableNightMode = false;
        InstrumentSettings.valueReadInterval = 100;
    }

    protected IndicatorWidget Widget => (IndicatorWidget)this.form.Controls[0];

    protected static string Ini(string name) => ApplicationSettings.dataFilePath + "\\Instruments\\" + name;

    public void Dispose()
    {
        this.form?.Dispose();
        Directory.Delete(ApplicationSettings.dataFilePath, true);
    }

    /// <summary>
    /// Creates and shows the form, so that Load runs Initialize.
    /// </summary>
    protected void Start()
    {
        this.form = new NavIndicatorForm();
        this.menu = this.Widget.ContextMenuStrip;
        this.form.Show();
        Application.DoEvents();
    }

    /// <summary>
    /// Starts the instrument with the launcher's command line: Mono's own command line is set for
    /// the form's constructor, then put back.
    /// </summary>
    protected void Launch(params string[] args)
    {
        var own = Environment.GetCommandLineArgs();
        mono_runtime_set_main_args(args.Length, args);
        try
        {
            this.Start();
        }
        finally
        {
            mono_runtime_set_main_args(own.Length, own);
        }
    }

    protected T Element<T>(int id) => (T)this.Widget.Instrument.GetObject(StringLookup.df(id));

    /// <summary>
    /// Feeds the maps through the simulator stand-in, as the simulator's plug-in would.
    /// </summary>
    protected static void Feed(params string[] args) => SimulatorFeed.Feed.Main(args);

    /// <summary>
    /// Runs the form's timers until the condition holds, or for ms at most.
    /// </summary>
    protected static bool Until(Func<bool> condition, int ms = 2000)
    {
        var end = DateTime.Now.AddMilliseconds(ms);
        while (!condition() && DateTime.Now < end)
        {
            Application.DoEvents();
            Thread.Sleep(10);
        }

        return condition();
    }

    /// <summary>
    /// Collects what the identifier shows for ms, each change once, as "|" + text.
    /// </summary>
    protected string Flashed(int ms)
    {
        var shown = string.Empty;
        Until(
            () =>
            {
                var text = "|" + this.Element<PerpetuumSoft.Instrumentation.Model.Label>(1305640511).Text;
                shown += shown.EndsWith(text) ? string.Empty : text;
                return false;
            },
            ms);
        return shown;
    }

    /// <summary>
    /// Raises a control's event as Windows Forms does, through its protected On method.
    /// </summary>
    protected static void Raise(Control control, string onEvent, EventArgs e)
    {
        var method = control.GetType().GetMethod(onEvent, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null);
        method.Invoke(control, new object[] { e });
    }

    [DllImport("__Internal")]
    private static extern int mono_runtime_set_main_args(int argc, string[] argv);
}
