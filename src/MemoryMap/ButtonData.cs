#region

using System.Runtime.InteropServices;

#endregion

namespace MemoryMap
{
    /// <summary>
    /// The cockpit's button presses, as the simulator's plug-in puts them into ButtonData.map.
    /// </summary>
    public static class ButtonData
    {
        #region Fields

        /// <summary>
        /// The data of the last read.
        /// </summary>
        public static Data data;

        private static readonly MapFile<Data> map = new MapFile<Data>(nameof(ButtonData));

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

        /// <summary>
        /// Reads the last press from the map.
        /// </summary>
        public static void getButtonPress()
        {
            data = map.read();
        }

        /// <summary>
        /// Clears the press in the map, so that it is taken once.
        /// </summary>
        public static void removeButtonPress()
        {
            data.ButtonPressed = string.Empty;
            write();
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
            /// The name of the last button press that no instrument has taken yet; empty when none.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
            public string ButtonPressed;
        }
    }
}
