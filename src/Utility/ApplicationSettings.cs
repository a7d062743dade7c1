using System;

namespace Utility
{
    public static class ApplicationSettings
    {
        // The program's own folder, ending in a separator.
        public static string dataFilePath = AppDomain.CurrentDomain.BaseDirectory;
        public static string iniPathInstrument;
    }
}
