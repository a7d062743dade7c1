using System.IO;
using System.IO.MemoryMappedFiles;
using System.Runtime.InteropServices;

namespace MemoryMap
{
    /// <summary>
    /// One of the simulator's data blocks, shared through a file in the temp folder named after the
    /// block (a named map is private to one process under Mono). T is the block's layout.
    /// </summary>
    public abstract class SharedBlock<T> where T : struct
    {
        public static T data;
        static MemoryMappedFile file;
        static MemoryMappedViewAccessor view;

        public static void openOrCreate()
        {
            string path = Path.Combine(Path.GetTempPath(), typeof(T).DeclaringType.Name);
            file = MemoryMappedFile.CreateFromFile(path, FileMode.OpenOrCreate, null, Marshal.SizeOf(typeof(T)));
        }

        public static void initialize()
        {
            view = file.CreateViewAccessor();
        }

        public static void read()
        {
            view.Read(0, out data);
        }

        public static void write()
        {
            view.Write(0, ref data);
        }
    }
}
