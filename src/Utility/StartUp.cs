namespace Utility
{
    /// <summary>
    /// Takes the launcher's parameters.
    /// </summary>
    public static class StartUp
    {
        #region Methods

        /// <summary>
        /// Sets the instrument settings from the command line. The launcher passes one list to every
        /// instrument; only the first seven parameters are the instrument's.
        /// </summary>
        /// <param name="args">The command line, args[0] being the program.</param>
        public static void parseCommandLine(string[] args)
        {
            InstrumentSettings.panelName = args[1];
            InstrumentSettings.instrumentNumber = args[2];
            InstrumentSettings.lockInstrument = bool.Parse(args[3]);
            InstrumentSettings.showBezel = bool.Parse(args[4]);
            InstrumentSettings.instrumentLighting = args[5];
            InstrumentSettings.enableNightMode = bool.Parse(args[6]);
            InstrumentSettings.valueReadInterval = int.Parse(args[7]);
        }

        #endregion
    }
}
