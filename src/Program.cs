#region

using System;
using System.Windows.Forms;

#endregion

internal static class Program
{
    /// <summary>
    /// The program's start. Runs the instrument window until it is closed.
    /// </summary>
    [STAThread]
    private static void Main()
    {
        Application.Run(new NavIndicatorForm());
    }
}
