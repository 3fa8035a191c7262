#region

using System.Runtime.InteropServices;

#endregion

namespace MemoryMap
{
    /// <summary>
    /// The nav receivers' data, as the simulator's plug-in puts it into NavigationData.map.
    /// </summary>
    public static class NavigationData
    {
        #region Fields

        /// <summary>
        /// The data of the last read.
        /// </summary>
        public static Data data;

        private static readonly MapFile<Data> map = new MapFile<Data>(nameof(NavigationData));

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

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct Data
        {
            /// <summary>
            /// The radial from the station that nav receiver 1 receives, in degrees.
            /// </summary>
            public double N1RAD;

            /// <summary>
            /// The radial from the station that nav receiver 2 receives, in degrees.
            /// </summary>
            public double N2RAD;

            /// <summary>
            /// Nav receiver 1's to/from flag on the pilot's side: 0 = no signal, above 0 = receiving.
            /// </summary>
            public int N1TFPilot;

            /// <summary>
            /// Nav receiver 2's to/from flag on the pilot's side: 0 = no signal, above 0 = receiving.
            /// </summary>
            public int N2TFPilot;

            /// <summary>
            /// The identifier of nav receiver 1's station, up to 8 characters.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 9)]
            public string N1ID;

            /// <summary>
            /// The identifier of nav receiver 2's station, up to 8 characters.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 9)]
            public string N2ID;
        }
    }
}
