namespace MemoryMap
{
    /// <summary>
    /// The world around the aircraft, as the simulator's plug-in puts it into EnviroData.map.
    /// </summary>
    public static class EnviroData
    {
        #region Fields

        /// <summary>
        /// The data of the last read.
        /// </summary>
        public static Data data;

        private static readonly MapFile<Data> map = new MapFile<Data>(nameof(EnviroData));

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
            /// Above 0 while it is dark outside.
            /// </summary>
            public int IsDark;
        }
    }
}
