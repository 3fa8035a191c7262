#region

using System;
using System.IO;

#endregion

namespace Utility
{
    /// <summary>
    /// Where the instruments keep their files.
    /// </summary>
    public static class ApplicationSettings
    {
        #region Fields

        /// <summary>
        /// The folder that the instruments share: their settings and the simulator's memory maps.
        /// </summary>
        public static string dataFilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "NavIndicator");

        /// <summary>
        /// This instrument's ini file, set by the form's constructor.
        /// </summary>
        public static string iniPathInstrument;

        #endregion
    }
}
