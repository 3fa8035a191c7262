namespace Utility
{
    /// <summary>
    /// The instrument's settings, given by the launcher's parameters.
    /// </summary>
    public static class InstrumentSettings
    {
        #region Fields

        /// <summary>
        /// The panel that the instrument belongs to; part of its ini file's name.
        /// </summary>
        public static string panelName;

        /// <summary>
        /// The instrument's number on its panel; part of its ini file's name.
        /// </summary>
        public static string instrumentNumber;

        /// <summary>
        /// Locks the instrument's position and size, and removes the context menu.
        /// </summary>
        public static bool lockInstrument;

        /// <summary>
        /// Shows the bezel where the ini holds no choice of its own.
        /// </summary>
        public static bool showBezel = true;

        /// <summary>
        /// The lighting that night mode shows: radial or back lighting.
        /// </summary>
        public static string instrumentLighting;

        /// <summary>
        /// Shows the instrument's lighting while it is dark.
        /// </summary>
        public static bool enableNightMode;

        /// <summary>
        /// The time between two reads of the memory maps, in ms.
        /// </summary>
        public static int valueReadInterval = 100;

        /// <summary>
        /// Whether the instrument is licensed; unlicensed, its widget is hidden after ten minutes.
        /// </summary>
        public static bool instrumentLicensed;

        #endregion
    }
}
