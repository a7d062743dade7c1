namespace Utility
{
    public static class StartUp
    {
        /// <summary>
        /// args[0] is the executable; a host panel passes eleven arguments after it. Positions 8 to
        /// 11 are for other instruments and are skipped.
        /// </summary>
        public static void parseCommandLine(string[] args)
        {
            InstrumentSettings.panelName = args[1];
            InstrumentSettings.instrumentNumber = args[2];
            InstrumentSettings.lockInstrument = bool.Parse(args[3]);
            InstrumentSettings.showBezel = bool.Parse(args[4]);
            InstrumentSettings.valueReadInterval = int.Parse(args[5]);
            InstrumentSettings.instrumentLighting = args[6];
            InstrumentSettings.enableNightMode = bool.Parse(args[7]);
        }
    }
}
