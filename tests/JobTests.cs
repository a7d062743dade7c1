/*
 * Drives one AutoPilotIndicatorForm per test and checks it through its widget's model objects,
 * whose names are StringLookup keys. The constructor wipes a private folder, makes it
 * dataFilePath, resets the static InstrumentSettings and starts a form with all five blocks
 * zeroed. Tests then write blocks with Send and either pump messages so the form's timers fire or
 * call its private handlers by reflection. Start must run before Send, because write needs the
 * view from SharedBlock.initialize, which these tests never call. The host-panel and trial tests
 * also need mono, xdotool and an X display.
 */
using MemoryMap;
using PerpetuumSoft.Instrumentation.Model;
using PerpetuumSoft.Instrumentation.Windows.Forms;
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Utility;
using Xunit;

/// <summary>
/// The jobs of ../shared/jobs.md, each through the form as Program creates it, shown so that its
/// Load runs, with the simulator's values written to the block files. Ids are StringLookup keys.
/// </summary>
public class JobTests : IDisposable
{
    /// <summary>
    /// Object ids of the lamps and groups, turned into names by Lamp, Lit and Shown.
    /// </summary>
    const int AP = -1057018334, YD = -1057018269, ALT = -1057018253, HDG = -1057017968, NAV = -1057018285, BC = -1057017920,
        GS = -1057017950, TOGA = -1057017901, AB1 = -1057018301, AB2 = -1057017933, AB3 = -1057017871, AB4 = -1057017984,
        AB5 = -1057017886, AB6 = -1057018089, AB7 = -1057018104, Bezel = -1057018050, AB1Night = -1057018031, AB2Night = -1057018039;
    /// <summary>
    /// Section and key ids of the settings file, read back through Saved.
    /// </summary>
    const int Position = -1057018163, ScreenIndex = -1057018118, X = -1057018136, Y = -1057018352, Locked = -1057018344,
        Zoom = -1057018359, Scale = -1057018318, BezelSection = -1057018015, BezelShown = -1057018731;
    /// <summary>
    /// Only settings live here; the block files stay in the system temp folder across tests.
    /// </summary>
    static readonly string Folder = Path.Combine(Path.GetTempPath(), "AutoPilotIndicatorTests") + Path.DirectorySeparatorChar;
    AutoPilotIndicatorForm form;

    public JobTests()
    {
        if (Directory.Exists(Folder)) Directory.Delete(Folder, true);
        Directory.CreateDirectory(Folder);
        // Settings are static, so values changed by one test would reach the next without these
        // resets.
        ApplicationSettings.dataFilePath = Folder;
        InstrumentSettings.lockInstrument = false;
        InstrumentSettings.showBezel = true;
        InstrumentSettings.valueReadInterval = 100;
        InstrumentSettings.instrumentLighting = "";
        InstrumentSettings.enableNightMode = false;
        Start();
    }

    public void Dispose() => form.Dispose();

    void Start()
    {
        // A test that calls Start again restarts the instrument with only one form live.
        form?.Dispose();
        form = new AutoPilotIndicatorForm();
        form.Show();
        Application.DoEvents();
        // The block files outlive each test, so zeroing them keeps earlier values from lighting
        // lamps.
        Send(new EnviroData.Data());
        Send(new AutoPilotData.Data());
        Send(new AcfSystemsData.Data());
        Send(new AudioPanelData.Data());
        Send(new HSIData.Data());
    }

    // Writes a block to its file and forgets it, so the form sees only what it reads back.
    static void Send<T>(T values) where T : struct
    {
        SharedBlock<T>.data = values;
        SharedBlock<T>.write();
        // data is one static per block type in this process, so clearing it leaves only the file
        // holding the values.
        SharedBlock<T>.data = default(T);
    }

    /// <summary>
    /// Replaces the whole systems block: battery 1 on, battery 2 off.
    /// </summary>
    static void Powered() => Send(new AcfSystemsData.Data { Battery1PowerOn = 1 });

    static void Pump(int milliseconds = 300)
    {
        // At the default 100 ms read interval, 300 ms gives about three read ticks.
        for (DateTime end = DateTime.Now.AddMilliseconds(milliseconds); DateTime.Now < end; Thread.Sleep(10))
            Application.DoEvents();
    }

    static void Call(object target, string method, params object[] args) =>
        target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);

    /// <summary>
    /// Runs one read at once, with a null sender, without waiting for the timer.
    /// </summary>
    void ReadTick() => Call(form, "AutoPilotTimer_Tick", null, EventArgs.Empty);

    // Lets the 500 ms timer run until it flips the lamp, or a second has passed.
    void Blink(int id)
    {
        double was = Lamp(id);
        for (DateTime end = DateTime.Now.AddSeconds(1); Lamp(id) == was && DateTime.Now < end; Thread.Sleep(10))
            Application.DoEvents();
    }

    IndicatorWidget Widget => (IndicatorWidget)form.Controls[0];
    ToolStripItem Item(int index) => Widget.ContextMenuStrip.Items[index];
    double Lamp(int id) => ((Slider)Widget.Instrument.GetObject(StringLookup.cm(id))).Value;
    /// <summary>
    /// Keeps the order of ids, and the tests compare whole arrays, so the ids must be listed in the
    /// expected order.
    /// </summary>
    int[] Lit(params int[] ids) => ids.Where(id => Lamp(id) > 0).ToArray();
    bool Shown(int id) => ((Group)Widget.Instrument.GetObject(StringLookup.cm(id))).Visible;
    static string Saved(int section, int key) => IniFiles.ReadInstrumentIni(StringLookup.cm(section), StringLookup.cm(key));
    /// <summary>
    /// A delta of 120 is one wheel notch forward.
    /// </summary>
    void Wheel() => Call(Widget, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 0, 0, 120));
    void Press() => Call(Widget, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0));

    [Fact]
    public void StartsOnItsOwn()
    {
        Assert.Equal(new Size(280, 80), form.Size);
        Assert.Equal(FormBorderStyle.None, form.FormBorderStyle);
        Assert.True(form.TopMost);
        Assert.Equal(new[] { -1057018495, -1057018749, -1057018505, -1057019223 }.Select(StringLookup.cm),
            Widget.ContextMenuStrip.Items.OfType<ToolStripMenuItem>().Where(i => i.Available).Select(i => i.Text));
        // Deactivation leads to the position being saved, which the last check reads back as X=0
        // in the default settings file.
        Call(form, "OnDeactivate", EventArgs.Empty);
        Assert.Equal(ApplicationSettings.dataFilePath + StringLookup.cm(-1057018159), ApplicationSettings.iniPathInstrument);
        Assert.Equal("0", Saved(Position, X));
    }

    static string Xdotool(string args)
    {
        // Returns xdotool's standard output once the process has exited.
        Process xdotool = Process.Start(new ProcessStartInfo("xdotool", args) { UseShellExecute = false, RedirectStandardOutput = true });
        string output = xdotool.StandardOutput.ReadToEnd();
        xdotool.WaitForExit();
        return output;
    }

    // The place and size of the window under the pointer at 400,240.
    static string Under() => Xdotool("getwindowgeometry --shell " + Xdotool("mousemove 400 240 getmouselocation --shell").Split('\n')[3].Substring(7));

    [Fact]
    public void HostPanelStartUsesItsSettingsFileAndLock()
    {
        // A host lock holds on a first start, with nothing saved yet.
        InstrumentSettings.lockInstrument = true;
        // Deleting the default file leaves no saved lock, so only the host's lock can stop the
        // zoom.
        File.Delete(ApplicationSettings.iniPathInstrument);
        Start();
        Wheel();
        Assert.Equal(new Size(280, 80), form.Size);

        string exe = typeof(AutoPilotIndicatorForm).Assembly.Location;
        // The host's settings file sits beside the executable and is named from the panel name and
        // instrument number passed below.
        ApplicationSettings.iniPathInstrument = Path.GetDirectoryName(exe) + Path.DirectorySeparatorChar +
            StringLookup.cm(-1057018210) + "Panel" + StringLookup.cm(-1057018228) + "7" + StringLookup.cm(-1057018204);
        File.Delete(ApplicationSettings.iniPathInstrument);
        IniFiles.WriteInstrumentIni(StringLookup.cm(Position), StringLookup.cm(X), "300");
        IniFiles.WriteInstrumentIni(StringLookup.cm(Position), StringLookup.cm(Y), "200");
        IniFiles.WriteInstrumentIni(StringLookup.cm(Position), StringLookup.cm(Locked), "False");
        // After the executable come eleven arguments: panel, number, lock, bezel, interval,
        // lighting and night mode, then four skipped values.
        Process host = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" Panel 7 true true 100 none false 0 0 0 0") { UseShellExecute = false });
        try
        {
            // Only an instrument placed from the host's file is at 300,200; locked, wheel and keys leave its size.
            for (int i = 0; i < 30 && !Under().Contains("X=300\nY=200\n"); i++) Thread.Sleep(500);
            // A click, a wheel-up (button 4) and keypad plus, none of which may resize a locked
            // instrument.
            Xdotool("click 1 click 4 key KP_Add");
            Thread.Sleep(1000);
            Assert.Contains("X=300\nY=200\nWIDTH=280\nHEIGHT=80\n", Under());
        }
        finally
        {
            host.Kill();
            File.Delete(ApplicationSettings.iniPathInstrument);
        }
    }

    [Fact]
    public void LampsFollowTheSimulatorWhilePowered()
    {
        // Both batteries are zero here, so even holds that are set leave every lamp dark.
        Send(new AutoPilotData.Data { FlightDirectorMode = 1, AltitudeHold = 1, HeadingHold = 1, GlideSlopeHold = 1, TOGAHoldB58 = 1, NavHold = 1, PitchMisTrim = 1 });
        Pump();
        Assert.Empty(Lit(AP, YD, ALT, HDG, GS, TOGA, NAV, AB1, AB7));
        // Battery 2 alone powers the lamps, while AB2, AB4 and BC stay dark with no approach or
        // back-course hold set.
        Send(new AcfSystemsData.Data { Battery2PowerOn = 1 });
        Pump();
        Assert.Equal(new[] { AP, YD, ALT, HDG, GS, TOGA, NAV, AB1, AB7 }, Lit(AP, YD, ALT, HDG, GS, TOGA, NAV, AB1, AB2, AB4, BC, AB7));
    }

    [Fact]
    public void NavApproachAndBackCourseAreRoutedBySource()
    {
        Powered();
        Send(new AutoPilotData.Data { NavHold = 1, ApproachHold = 1 });
        ReadTick();
        // With the source at its zero default, nav and approach light AB1 and AB4, but not NAV or
        // BC.
        Assert.Equal(new[] { AB1, AB4 }, Lit(NAV, BC, AB1, AB2, AB4));
        Send(new HSIData.Data { SRCPilot = 2 });
        Send(new AutoPilotData.Data { NavHold = 1, BackCourseHold = 1 });
        ReadTick();
        // Source 2 sends nav and back course to NAV, BC and AB2 instead.
        Assert.Equal(new[] { NAV, BC, AB2 }, Lit(NAV, BC, AB2, AB4));
        Send(new AutoPilotData.Data { ApproachHold = 1 });
        ReadTick();
        // Approach alone under source 2 lights none of these.
        Assert.Empty(Lit(NAV, BC, AB2, AB4));
    }

    [Fact]
    public void MarkersBlinkTheirOwnLampInOrder()
    {
        // A one-minute interval keeps timer reads out of the way, so only ReadTick reads the
        // blocks; Start applies the new interval.
        InstrumentSettings.valueReadInterval = 60000;
        Start();
        Powered();
        Send(new AudioPanelData.Data { OuterMarker = 1 });
        ReadTick();
        Blink(AB5);
        // AB5 is dark after the first flip and lit after the second, and AB6 stays dark.
        Assert.Empty(Lit(AB5, AB6));
        Blink(AB5);
        Assert.Equal(new[] { AB5 }, Lit(AB5, AB6));
        Send(new AudioPanelData.Data { MiddleMarker = 1 });
        ReadTick();
        Blink(AB6);
        Assert.Empty(Lit(AB5, AB6));
        Send(new AudioPanelData.Data { InnerMarker = 1, OuterMarker = 1 });
        ReadTick();
        // With inner and outer both set, AB3 is dark and AB5 lit just after AB3 flips.
        Blink(AB3);
        Assert.Equal(new[] { AB5 }, Lit(AB3, AB5));
    }

    [Fact]
    public void NightGroupOfTheLightingSettingShowsWhileDark()
    {
        // A lighting setting whose night group is AB2Night, not AB1Night.
        InstrumentSettings.instrumentLighting = StringLookup.cm(-1057018683);
        InstrumentSettings.enableNightMode = true;
        Send(new EnviroData.Data { IsDark = 1 });
        ReadTick();
        Assert.True(Shown(AB2Night));
        Assert.False(Shown(AB1Night));
        InstrumentSettings.enableNightMode = false;
        // Turning night mode off hides the group on the next read, even though it is still dark.
        ReadTick();
        Assert.False(Shown(AB2Night));
    }

    [Fact]
    public void WheelAndKeysZoomAndResetReturnsToBaseSize()
    {
        Wheel();
        // One notch gives a scale of 1.0075, so 280×80 becomes 282×81, and the widget follows the
        // form's size.
        Assert.Equal(new Size(282, 81), form.Size);
        Assert.Equal(form.Size, Widget.Size);
        Assert.Equal(1.0075, Widget.ZoomScale);
        Call(Widget, "OnKeyDown", new KeyEventArgs(Keys.Add));
        // Keypad plus adds the same 0.0075 step and saves the result.
        Assert.Equal("1.015", Saved(Zoom, Scale));
        Item(3).PerformClick();
        Assert.Equal(new Size(280, 80), form.Size);
        // Resetting restores the base size but leaves the saved scale unchanged.
        Assert.Equal("1.015", Saved(Zoom, Scale));
    }

    [Fact]
    public void PositionAndScaleAreRestoredAndAMissingScreenFallsBack()
    {
        form.Location = new Point(120, 60);
        Wheel();
        Start();
        Assert.Equal(new Point(120, 60), form.Location);
        Assert.Equal(new Size(282, 81), form.Size);
        // No fifth screen is expected, and the instrument still comes back at the saved point.
        IniFiles.WriteInstrumentIni(StringLookup.cm(Position), StringLookup.cm(ScreenIndex), "5");
        Start();
        Assert.Equal(new Point(120, 60), form.Location);
    }

    [Fact]
    public void LockStopsZoomAndDrag()
    {
        Item(0).PerformClick();
        Assert.Equal("True", Saved(Position, Locked));
        // Item 3 (reset) is disabled while the instrument is locked.
        Assert.False(Item(3).Enabled);
        Wheel();
        Assert.Equal(new Size(280, 80), form.Size);
        Press();
        // A locked press shows the No cursor instead of starting a drag.
        Assert.Equal(Cursors.No, Cursor.Current);
    }

    [Fact]
    public void BezelOverrideIsSavedAndUncheckingRestoresTheDefault()
    {
        Assert.True(Shown(Bezel));
        Item(1).PerformClick();
        Assert.False(Shown(Bezel));
        Assert.Equal("False", Saved(BezelSection, BezelShown));
        Item(1).PerformClick();
        Assert.True(Shown(Bezel));
        // The second click returns to the host default, which removes the whole bezel section
        // instead of saving True.
        Assert.DoesNotContain("[" + StringLookup.cm(BezelSection) + "]", File.ReadAllLines(ApplicationSettings.iniPathInstrument));
    }

    [Fact]
    public void SavedBezelOverridesAHiddenDefault()
    {
        InstrumentSettings.showBezel = false;
        Start();
        Assert.False(Shown(Bezel));
        Item(1).PerformClick();
        // A saved True overrides the host's hidden default after a restart.
        Assert.Equal("True", Saved(BezelSection, BezelShown));
        Start();
        Assert.True(Shown(Bezel));
    }

    [Fact]
    public void QuitClosesTheInstrument()
    {
        Item(5).PerformClick();
        // Item 5 disposes the form, and the later Dispose call meets an already disposed form.
        Assert.True(form.IsDisposed);
    }

    [Fact]
    public void UnlockedPressHandsTheDragToUser32()
    {
        Press();
        Assert.Equal(Cursors.Hand, Cursor.Current);
    }

    [Fact]
    public void UnlicensedCopyHidesTheWidgetWhenTheTrialEnds()
    {
        Type timerType = typeof(System.Windows.Forms.Timer);
        BindingFlags field = BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
        // Reads private fields of Mono's X11 backend, so this test works only there.
        var queues = (Hashtable)timerType.Assembly.GetType("System.Windows.Forms.XplatUIX11").GetField("MessageQueues", field).GetValue(null);
        // Mono's own list of running timers: the trial's is the ten-minute one that ticks this form.
        var trial = queues.Values.Cast<object>()
            .SelectMany(q => ((ArrayList)q.GetType().GetField("timer_list", field).GetValue(q)).Cast<System.Windows.Forms.Timer>())
            .Single(t => t.Interval == 600000 && ((EventHandler)timerType.GetField("Tick", field).GetValue(t)).Target == form);
        Pump();
        Assert.True(Widget.Visible);
        // Setting expires to now makes the timer fire during the next Pump.
        timerType.GetField("expires", field).SetValue(trial, DateTime.UtcNow);
        Pump();
        Assert.False(Widget.Visible);
    }

    [Fact]
    public void SettingsFileReadsNullForWhatIsMissingAndRemovesAWholeSection()
    {
        ApplicationSettings.iniPathInstrument = Folder + "rules";
        Assert.Null(IniFiles.ReadInstrumentIni("a", "k"));
        IniFiles.WriteInstrumentIni("a", "k", "1");
        IniFiles.WriteInstrumentIni("b", "k", "2");
        IniFiles.WriteInstrumentIni("a", "k", "3");
        Assert.Equal("3", IniFiles.ReadInstrumentIni("a", "k"));
        Assert.Null(IniFiles.ReadInstrumentIni("a", "other"));
        Assert.Null(IniFiles.ReadInstrumentIni("c", "k"));
        IniFiles.WriteInstrumentIni("a", null, null);
        // After the writes the file is [a], k=3, [b], k=2; removing [a] leaves the span from 0 to
        // 2 out.
        Assert.Equal(new[] { "[b]", "k=2" }, File.ReadAllLines(ApplicationSettings.iniPathInstrument));
    }

    [Fact]
    public void HostCommandLineSetsTheInstrumentSettingsButNotTheLicence()
    {
        StartUp.parseCommandLine(new[] { "exe", "P", "2", "true", "false", "250", "L", "true", "x", "x", "x", "x" });
        // instrumentLicensed keeps its false default, because the command line never sets it.
        Assert.Equal(new object[] { "P", "2", true, false, 250, "L", true, false },
            new object[] { InstrumentSettings.panelName, InstrumentSettings.instrumentNumber, InstrumentSettings.lockInstrument, InstrumentSettings.showBezel,
                InstrumentSettings.valueReadInterval, InstrumentSettings.instrumentLighting, InstrumentSettings.enableNightMode, InstrumentSettings.instrumentLicensed });
    }
}
