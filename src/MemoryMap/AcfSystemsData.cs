namespace MemoryMap
{
    /// <summary>
    /// The aircraft's systems, as the simulator's plug-in puts them into AcfSystemsData.map.
    /// </summary>
    public static class AcfSystemsData
    {
        #region Fields

        /// <summary>
        /// The data of the last read.
        /// </summary>
        public static Data data;

        private static readonly MapFile<Data> map = new MapFile<Data>(nameof(AcfSystemsData));

        #endregion

        #region Methods

        public static void openOrCreate()
        {
            map.openOrCreate();
        }

        public static void initialize()
        {
            map.initialize();
        }

        public static void read()
        {
            data = map.read();
        }

        public static void write()
        {
            map.write(data);
        }

        #endregion

        public struct Data
        {
            /// <summary>
            /// Above 0 while the avionics are powered.
            /// </summary>
            public int AvionicsPowerOn;
        }
    }
}
