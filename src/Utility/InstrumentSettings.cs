/*
 * Holds the instrument's settings as static fields; these defaults stand until
 * StartUp.parseCommandLine replaces all of them except instrumentLicensed.
 */
namespace Utility
{
    public static class InstrumentSettings
    {
        public static string panelName = "";
        public static string instrumentNumber = "";
        public static bool lockInstrument;
        public static bool showBezel = true;
        public static int valueReadInterval = 100;
        public static string instrumentLighting = "";
        public static bool enableNightMode;
        public static bool instrumentLicensed;
    }
}
