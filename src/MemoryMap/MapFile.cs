#region

using System.IO;
using System.IO.MemoryMappedFiles;
using System.Runtime.InteropServices;

using Utility;

#endregion

namespace MemoryMap
{
    /// <summary>
    /// One memory map, kept in a file of the data folder so that the simulator's side and the
    /// instrument share it, and its layout T.
    /// </summary>
    /// <typeparam name="T">The map's layout.</typeparam>
    internal sealed class MapFile<T>
        where T : struct
    {
        #region Fields

        private readonly string name;

        private MemoryMappedFile map;

        private MemoryMappedViewAccessor view;

        #endregion

        #region Methods

        /// <summary>
        /// A map of that name, kept in the file name.map.
        /// </summary>
        internal MapFile(string name)
        {
            this.name = name;
        }

        /// <summary>
        /// Opens the map's file, creating it zeroed where it doesn't exist yet.
        /// </summary>
        internal void openOrCreate()
        {
            Directory.CreateDirectory(ApplicationSettings.dataFilePath);
            var file = new FileStream(Path.Combine(ApplicationSettings.dataFilePath, this.name + ".map"), FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
            // A new file is empty: its length is set to the layout's, zeroed.
            file.SetLength(Marshal.SizeOf(typeof(T)));
            this.map = MemoryMappedFile.CreateFromFile(file, null, file.Length, MemoryMappedFileAccess.ReadWrite, null, HandleInheritability.None, false);
        }

        /// <summary>
        /// Makes ready the view that the reads and writes use.
        /// </summary>
        internal void initialize()
        {
            this.view = this.map.CreateViewAccessor();
        }

        internal T read()
        {
            return (T)Marshal.PtrToStructure(this.view.SafeMemoryMappedViewHandle.DangerousGetHandle(), typeof(T));
        }

        internal void write(T data)
        {
            Marshal.StructureToPtr(data, this.view.SafeMemoryMappedViewHandle.DangerousGetHandle(), false);
        }

        #endregion
    }
}
