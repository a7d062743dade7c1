/*
 * Draws an always-on-top, borderless lamp panel whose sliders mirror autopilot, audio-panel marker
 * and power values read from shared memory files, and keeps its own screen, position, scale, lock
 * and bezel choices in an instrument ini file. The constructor picks the ini path from the command
 * line. Load then finds the slider and group objects inside the widget, applies the bezel,
 * restores the layout, opens the memory files and starts both timers. The read timer copies values
 * into sliders only while a battery reports power and sets the three night flags, which the 500 ms
 * timer uses to blink one marker lamp. Zoom, drag and lock actions all respect LockPosition, and
 * SetupGauge writes the layout back.
 */
using MemoryMap;
using PerpetuumSoft.Instrumentation.Model;
using PerpetuumSoft.Instrumentation.Windows.Forms;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Utility;

public sealed class AutoPilotIndicatorForm : Form
{
    // Variables
    bool LockPosition;
    Slider AP_status;
    Slider YD_status;
    Slider ALT_status;
    Slider NAV_status;
    Slider GS_status;
    Slider BC_status;
    Slider HDG_status;
    Slider TOGA_status;
    Slider AB1_status;
    Slider AB2_status;
    Slider AB3_status;
    Slider AB4_status;
    Slider AB5_status;
    Slider AB6_status;
    Slider AB7_status;
    Group AP_group;
    Group AB1_Night_group;
    Group AB2_Night_group;
    /// <summary>
    /// Set only through SetProcessData; true while either battery reports power. Both timer ticks
    /// check it before touching the sliders.
    /// </summary>
    bool ProcessData;
    /// <summary>
    /// Set on each read tick when the matching marker slider reads exactly 1; AB_timer_Tick blinks
    /// AB3 for VORNight first, else AB5 for FARNight, else AB6 for ILSNight.
    /// </summary>
    bool FARNight;
    bool VORNight;
    bool ILSNight;
    IContainer components;
    IndicatorWidget AP_Widget;
    ContextMenuStrip contextMenuStrip1;
    ToolStripMenuItem LockPositionItem;
    ToolStripMenuItem hideBezelItem;
    ToolStripSeparator toolStripSeparator1;
    ToolStripMenuItem ZoomResetItem;
    ToolStripSeparator toolStripSeparator2;
    ToolStripMenuItem Quit;
    /// <summary>
    /// Polls the memory files at InstrumentSettings.valueReadInterval, set in Load; as a Windows
    /// Forms timer its Tick runs AutoPilotTimer_Tick on the UI thread.
    /// </summary>
    Timer EnviroAutoPilotReadTimer;
    /// <summary>
    /// Fixed 500 ms interval; each tick flips one marker slider between 0 and 1, so a lit marker
    /// blinks with a one-second period.
    /// </summary>
    Timer AB_timer;
    /// <summary>
    /// Includes the executable path as element 0, so the 12-argument check in the constructor
    /// counts it.
    /// </summary>
    public string[] CommandLineArgs = Environment.GetCommandLineArgs();
    /// <summary>
    /// Multiplier for the 280 by 80 base size; changed by wheel, keys and zoom reset, and restored
    /// from the ini in LoadGauge.
    /// </summary>
    double ScaleFactor = 1;

    /// <summary>
    /// Used with ReleaseCapture in the mouse-down handler to start a native window drag.
    /// </summary>
    [DllImport("user32.dll")]
    public static extern int SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);
    [DllImport("user32.dll")]
    public static extern bool ReleaseCapture();
    /// <summary>
    /// With 12 or more arguments, settings come from the command line, the ini path is built from
    /// panel name and instrument number, and Quit plus its separator are hidden. Otherwise a single
    /// fixed ini file under dataFilePath is used.
    /// </summary>
    public AutoPilotIndicatorForm()
    {
        InitializeComponent();

        if (CommandLineArgs.Length >= 12)
        {
            StartUp.parseCommandLine(CommandLineArgs);
            ApplicationSettings.iniPathInstrument = ApplicationSettings.dataFilePath + StringLookup.cm(-1057018210) + InstrumentSettings.panelName + StringLookup.cm(-1057018228) + InstrumentSettings.instrumentNumber + StringLookup.cm(-1057018204);
            Quit.Visible = false;
            toolStripSeparator2.Visible = false;
            if (InstrumentSettings.lockInstrument)
            {
                // Clears the ContextMenu property here; Load separately clears ContextMenuStrip,
                // the property InitializeComponent assigns.
                AP_Widget.ContextMenu = null;
            }
        }
        else
        {
            ApplicationSettings.iniPathInstrument = ApplicationSettings.dataFilePath + StringLookup.cm(-1057018159);
        }
        // Unlicensed instances get a local timer that hides the widget after 600000 ms (ten
        // minutes); it keeps ticking and hides it again each time.
        if (!InstrumentSettings.instrumentLicensed)
        {
            Timer timer1 = new Timer();
            timer1.Tick += new EventHandler(this.timer1_Tick);
            timer1.Interval = 600000;
            timer1.Enabled = true;
        }
        // Wheel events are taken from the widget, which fills the whole client area.
        AP_Widget.MouseWheel += new MouseEventHandler(this.AutoPilotIndicatorForm_MouseWheel);
    }

    private void timer1_Tick(object sender, EventArgs e)
    {
        AP_Widget.Visible = false;
    }
    /// <summary>
    /// Rounds each dimension separately, e.g. factor 1.0075 gives 282.1 → 282 wide and 80.6 → 81
    /// high; the widget gets the same size and zoom so the drawing scales with the window.
    /// </summary>
    private void ResizeWindow(double _ScaleFactor)
    {
        Size = new Size((int)Math.Round(280 * _ScaleFactor), (int)Math.Round(80 * _ScaleFactor));
        AP_Widget.Size = Size;
        AP_Widget.ZoomScale = _ScaleFactor;
    }

    /// <summary>
    /// A standard wheel notch of 120 gives 120 / 1000 / 16 = 0.0075, the same step as the plus and
    /// minus keys; scrolling the other way subtracts it. The new scale is saved at once through
    /// SetupGauge.
    /// </summary>
    private void AutoPilotIndicatorForm_MouseWheel(object sender, MouseEventArgs e)
    {
        if (!LockPosition)
        {
            ScaleFactor += e.Delta / 1000d / 16d;
            ResizeWindow(ScaleFactor);
            SetupGauge();
        }
    }

    /// <summary>
    /// Only Add and Subtract change the scale; any other key leaves _Change at 0 but still resizes
    /// to the same size and rewrites the ini.
    /// </summary>
    private void AutoPilotIndicatorForm_KeyDown(object sender, KeyEventArgs e)
    {
        if (!LockPosition)
        {
            double _Change = 0d;
            if (e.KeyCode == Keys.Add)
            {
                _Change = 0.0075;
            }
            else if (e.KeyCode == Keys.Subtract)
            {
                _Change = -0.0075;
            }
            ScaleFactor += _Change;
            ResizeWindow(ScaleFactor);
            SetupGauge();
        }
    }

    /// <summary>
    /// Saves the position relative to the current screen's origin together with that screen's
    /// index: a form at X 2000 on a screen starting at X 1920 is stored as 80. Also stores the lock
    /// state and scale; called after zoom changes and whenever the form deactivates.
    /// </summary>
    private void SetupGauge()
    {
        Screen myScreen = Screen.FromControl(this); // Current screen that the form is located on
        int screenNumber = Array.IndexOf(Screen.AllScreens, myScreen);
        int startx = myScreen.Bounds.X;
        int starty = myScreen.Bounds.Y;
        int formx = Location.X - startx;
        int formy = Location.Y - starty;

        IniFiles.WriteInstrumentIni(StringLookup.cm(-1057018163), StringLookup.cm(-1057018118), screenNumber.ToString());
        IniFiles.WriteInstrumentIni(StringLookup.cm(-1057018163), StringLookup.cm(-1057018136), formx.ToString());
        IniFiles.WriteInstrumentIni(StringLookup.cm(-1057018163), StringLookup.cm(-1057018352), formy.ToString());
        IniFiles.WriteInstrumentIni(StringLookup.cm(-1057018163), StringLookup.cm(-1057018344), LockPositionItem.Checked.ToString());
        IniFiles.WriteInstrumentIni(StringLookup.cm(-1057018359), StringLookup.cm(-1057018318), ScaleFactor.ToString());
    }

    /// <summary>
    /// Restores layout only when the saved X key exists. A saved screen index beyond the current
    /// screen count falls back to screen 0, e.g. index 2 with two screens (indices 0 and 1). The
    /// stored offsets are then added back to that screen's origin.
    /// </summary>
    private void LoadGauge()
    {
        if (IniFiles.ReadInstrumentIni(StringLookup.cm(-1057018163), StringLookup.cm(-1057018136)) != null)
        {
            int _ReadScreen = 0;
            if (IniFiles.ReadInstrumentIni(StringLookup.cm(-1057018163), StringLookup.cm(-1057018118)) != null)
            {
                _ReadScreen = int.Parse(IniFiles.ReadInstrumentIni(StringLookup.cm(-1057018163), StringLookup.cm(-1057018118)));
            }
            if (_ReadScreen > Screen.AllScreens.Count() - 1)
            {
                _ReadScreen = 0;
            }
            Screen myScreen = Screen.AllScreens[_ReadScreen];
            int startx = myScreen.Bounds.X;
            int starty = myScreen.Bounds.Y;
            int posx = int.Parse(IniFiles.ReadInstrumentIni(StringLookup.cm(-1057018163), StringLookup.cm(-1057018136))) + startx;
            int posy = int.Parse(IniFiles.ReadInstrumentIni(StringLookup.cm(-1057018163), StringLookup.cm(-1057018352))) + starty;
            Location = new Point(posx, posy);

            if (IniFiles.ReadInstrumentIni(StringLookup.cm(-1057018163), StringLookup.cm(-1057018344)) != null)
            {
                // The form is locked if either the saved value or
                // InstrumentSettings.lockInstrument is true, so the setting cannot be unlocked
                // from the ini alone.
                LockPosition = bool.Parse(IniFiles.ReadInstrumentIni(StringLookup.cm(-1057018163), StringLookup.cm(-1057018344))) || InstrumentSettings.lockInstrument;
            }
            else { LockPosition = InstrumentSettings.lockInstrument; }
            LockPositionItem.Checked = LockPosition;

            if (IniFiles.ReadInstrumentIni(StringLookup.cm(-1057018359), StringLookup.cm(-1057018318)) != null)
            {
                ScaleFactor = double.Parse(IniFiles.ReadInstrumentIni(StringLookup.cm(-1057018359), StringLookup.cm(-1057018318)));
            }
        }
        else
        {
            LockPosition = InstrumentSettings.lockInstrument;
            LockPositionItem.Checked = LockPosition;
        }
        // Runs on both paths, so a missing ini still sizes the window from the default factor of
        // 1.
        ResizeWindow(ScaleFactor);
    }

    /// <summary>
    /// A stored bezel key overrides InstrumentSettings.showBezel and leaves the menu item checked;
    /// without the key the default applies and the item is unchecked. hideBezelItem_Click relies on
    /// this checked state and the text chosen here to decide what to write next.
    /// </summary>
    private void SetupBezel()
    {
        if (IniFiles.ReadInstrumentIni(StringLookup.cm(-1057018015), StringLookup.cm(-1057018731)) != null)
        {
            if (Convert.ToBoolean(IniFiles.ReadInstrumentIni(StringLookup.cm(-1057018015), StringLookup.cm(-1057018731))) == true)
            {
                AP_group.Visible = true;
                hideBezelItem.Text = StringLookup.cm(-1057018689);
            }
            else
            {
                AP_group.Visible = false;
                hideBezelItem.Text = StringLookup.cm(-1057018749);
            }
            hideBezelItem.Checked = true;
        }
        else
        {
            if (InstrumentSettings.showBezel == true)
            {
                AP_group.Visible = true;
                hideBezelItem.Text = StringLookup.cm(-1057018749);
            }
            else
            {
                AP_group.Visible = false;
                hideBezelItem.Text = StringLookup.cm(-1057018689);
            }
            hideBezelItem.Checked = false;
        }

        // Makes the widget recompute its drawing after the group visibility change.
        AP_Widget.Instrument.Recalculate();
    }

    /// <summary>
    /// Each shared memory block is opened or created and initialized before the read timer starts;
    /// AutoPilotTimer_Tick reads all five on every tick.
    /// </summary>
    private void OpenMemoryFiles()
    {
        EnviroData.openOrCreate();
        EnviroData.initialize();
        AutoPilotData.openOrCreate();
        AutoPilotData.initialize();
        AcfSystemsData.openOrCreate();
        AcfSystemsData.initialize();
        AudioPanelData.openOrCreate();
        AudioPanelData.initialize();
        HSIData.openOrCreate();
        HSIData.initialize();
    }

    private void AutoPilotIndicatorForm_MouseDown(object sender, MouseEventArgs e)
    {
        // mouse moves the form around with left click down
        if (e.Button == MouseButtons.Left)
        {
            // A locked form only shows the No cursor and does not move.
            if (LockPosition)
            {
                Cursor.Current = Cursors.No;
            }
            else
            {
                Cursor.Current = Cursors.Hand;
                ReleaseCapture();
                // 0xA1 is WM_NCLBUTTONDOWN and 0x2 is HTCAPTION: after ReleaseCapture, Windows
                // treats the press as a title-bar grab and drags the borderless form.
                SendMessage(Handle, 0xA1, 0x2, 0);
            }
        }
    }

    /// <summary>
    /// Saves the layout whenever the form stops being the active window, which records positions
    /// set by dragging.
    /// </summary>
    private void AutoPilotIndicatorForm_Deactivate(object sender, EventArgs e)
    {
        SetupGauge();
    }


    private string SensorReadDisplay(double incoming)
    {
        return incoming.ToString();
    }

    private void AutoPilotIndicatorForm_MouseUp(object sender, MouseEventArgs e)
    {
        //  back to default pointer
        Cursor = Cursors.Default;
    }

    /// <summary>
    /// CheckOnClick has already toggled Checked before Click fires, so the new state is both saved
    /// and applied here.
    /// </summary>
    private void LockPositionItem_Click(object sender, EventArgs e)
    {
        IniFiles.WriteInstrumentIni(StringLookup.cm(-1057018163), StringLookup.cm(-1057018344), LockPositionItem.Checked.ToString());
        LockPosition = LockPositionItem.Checked;
    }

    /// <summary>
    /// Example with no stored key and showBezel true: the bezel shows and the item is unchecked; a
    /// click checks it and, with the text SetupBezel chose for that case, stores false, hiding the
    /// bezel. A further click unchecks it, reaching the last branch, which passes a null key and
    /// value for the bezel section before SetupBezel reruns.
    /// </summary>
    private void hideBezelItem_Click(object sender, EventArgs e)
    {
        if (hideBezelItem.Checked == true && hideBezelItem.Text == StringLookup.cm(-1057018749))
        {
            IniFiles.WriteInstrumentIni(StringLookup.cm(-1057018015), StringLookup.cm(-1057018731), false.ToString());
        }
        else if (hideBezelItem.Checked == true && hideBezelItem.Text == StringLookup.cm(-1057018689))
        {
            IniFiles.WriteInstrumentIni(StringLookup.cm(-1057018015), StringLookup.cm(-1057018731), true.ToString());
        }
        else
        {
            IniFiles.WriteInstrumentIni(StringLookup.cm(-1057018015), null, null);
        }
        SetupBezel();
    }

    private void Quit_Click(object sender, EventArgs e)
    {
        Close();
    }

    /// <summary>
    /// Resets size only; the scale reaches the ini on the next SetupGauge call, such as on
    /// deactivation.
    /// </summary>
    private void ZoomResetItem_Click(object sender, EventArgs e)
    {
        ScaleFactor = 1;
        ResizeWindow(ScaleFactor);
    }

    /// <summary>
    /// Slider and group lookups must come first: SetupBezel needs AP_group and SetProcessData
    /// clears every slider. A lookup that does not yield a Slider or Group leaves its field null
    /// because of the as cast.
    /// </summary>
    private void AutoPilotIndicatorForm_Load(object sender, EventArgs e)
    {
        // get slider objects
        AP_status = AP_Widget.Instrument.GetObject(StringLookup.cm(-1057018334)) as Slider;
        NAV_status = AP_Widget.Instrument.GetObject(StringLookup.cm(-1057018285)) as Slider;
        AB1_status = AP_Widget.Instrument.GetObject(StringLookup.cm(-1057018301)) as Slider;
        ALT_status = AP_Widget.Instrument.GetObject(StringLookup.cm(-1057018253)) as Slider;
        YD_status = AP_Widget.Instrument.GetObject(StringLookup.cm(-1057018269)) as Slider;
        HDG_status = AP_Widget.Instrument.GetObject(StringLookup.cm(-1057017968)) as Slider;
        AB4_status = AP_Widget.Instrument.GetObject(StringLookup.cm(-1057017984)) as Slider;
        AB2_status = AP_Widget.Instrument.GetObject(StringLookup.cm(-1057017933)) as Slider;
        GS_status = AP_Widget.Instrument.GetObject(StringLookup.cm(-1057017950)) as Slider;
        TOGA_status = AP_Widget.Instrument.GetObject(StringLookup.cm(-1057017901)) as Slider;
        BC_status = AP_Widget.Instrument.GetObject(StringLookup.cm(-1057017920)) as Slider;
        AB3_status = AP_Widget.Instrument.GetObject(StringLookup.cm(-1057017871)) as Slider;
        AB5_status = AP_Widget.Instrument.GetObject(StringLookup.cm(-1057017886)) as Slider;
        AB6_status = AP_Widget.Instrument.GetObject(StringLookup.cm(-1057018089)) as Slider;
        AB7_status = AP_Widget.Instrument.GetObject(StringLookup.cm(-1057018104)) as Slider;

        AP_group = AP_Widget.Instrument.GetObject(StringLookup.cm(-1057018050)) as Group;
        AB1_Night_group = AP_Widget.Instrument.GetObject(StringLookup.cm(-1057018031)) as Group;
        AB2_Night_group = AP_Widget.Instrument.GetObject(StringLookup.cm(-1057018039)) as Group;

        // Both night overlays start hidden; the read timer shows one of them depending on the
        // lighting setting.
        AB1_Night_group.Visible = false;
        AB2_Night_group.Visible = false;
        SetupBezel();

        LoadGauge();
        OpenMemoryFiles();

        if (InstrumentSettings.lockInstrument)
        {
            AP_Widget.ContextMenuStrip = null;
        }
        EnviroAutoPilotReadTimer.Interval = InstrumentSettings.valueReadInterval;
        EnviroAutoPilotReadTimer.Enabled = true;

        AB_timer.Enabled = true;
        // Clears all sliders and keeps them dark until the first read tick finds battery power.
        SetProcessData(false);
    }

    /// <summary>
    /// Reads all five memory blocks, then recomputes ProcessData from the two battery flags. Any
    /// exception inside is caught and dropped, so a failed tick ends early and the next tick starts
    /// over.
    /// </summary>
    private void AutoPilotTimer_Tick(object sender, EventArgs e)
    {
        try
        {
            EnviroData.read();
            AutoPilotData.read();
            AcfSystemsData.read();
            AudioPanelData.read();
            HSIData.read();
            SetProcessData(AcfSystemsData.data.Battery1PowerOn > 0 || AcfSystemsData.data.Battery2PowerOn > 0);
            if (ProcessData)
            {
                // AP and YD are both driven by FlightDirectorMode.
                AP_status.Value = AutoPilotData.data.FlightDirectorMode;
                ALT_status.Value = AutoPilotData.data.AltitudeHold;
                YD_status.Value = AutoPilotData.data.FlightDirectorMode;
                HDG_status.Value = AutoPilotData.data.HeadingHold;
                GS_status.Value = AutoPilotData.data.GlideSlopeHold;
                TOGA_status.Value = AutoPilotData.data.TOGAHoldB58;
                // SRCPilot below 2 routes the nav lamp to AB1, otherwise to AB2; only the routed
                // slider is written and the other keeps its last value. Branches are tried in
                // order: nav without approach or back course, nav with approach, any back course,
                // then all off.
                if (HSIData.data.SRCPilot < 2)
                {
                    if (AutoPilotData.data.NavHold > 0 && AutoPilotData.data.ApproachHold == 0 && AutoPilotData.data.BackCourseHold == 0)
                    {
                        BC_status.Value = 0;
                        NAV_status.Value = AutoPilotData.data.NavHold;
                        AB1_status.Value = AutoPilotData.data.NavHold;
                        AB4_status.Value = 0;
                    }
                    else if (AutoPilotData.data.NavHold > 0 && AutoPilotData.data.ApproachHold > 0 && AutoPilotData.data.BackCourseHold == 0)
                    {
                        // Example: NavHold 1, ApproachHold 1, BackCourseHold 0 with SRCPilot 1
                        // lands here, so NAV goes dark while AB1 and AB4 show the approach value.
                        BC_status.Value = 0;
                        NAV_status.Value = 0;
                        AB1_status.Value = AutoPilotData.data.ApproachHold;
                        AB4_status.Value = AutoPilotData.data.ApproachHold;
                    }
                    else if (AutoPilotData.data.BackCourseHold > 0)
                    {
                        // Back course wins over the approach state, and NAV still shows NavHold
                        // here.
                        BC_status.Value = AutoPilotData.data.BackCourseHold;
                        NAV_status.Value = AutoPilotData.data.NavHold;
                        AB1_status.Value = AutoPilotData.data.BackCourseHold;
                        AB4_status.Value = 0;
                    }
                    else
                    {
                        BC_status.Value = 0;
                        NAV_status.Value = 0;
                        AB1_status.Value = 0;
                        AB4_status.Value = 0;
                    }
                }
                else
                {
                    if (AutoPilotData.data.NavHold > 0 && AutoPilotData.data.ApproachHold == 0 && AutoPilotData.data.BackCourseHold == 0)
                    {
                        BC_status.Value = 0;
                        NAV_status.Value = AutoPilotData.data.NavHold;
                        AB2_status.Value = AutoPilotData.data.NavHold;
                        AB4_status.Value = 0;
                    }
                    else if (AutoPilotData.data.NavHold > 0 && AutoPilotData.data.ApproachHold > 0 && AutoPilotData.data.BackCourseHold == 0)
                    {
                        BC_status.Value = 0;
                        NAV_status.Value = 0;
                        AB2_status.Value = AutoPilotData.data.ApproachHold;
                        AB4_status.Value = AutoPilotData.data.ApproachHold;
                    }
                    else if (AutoPilotData.data.BackCourseHold > 0)
                    {
                        BC_status.Value = AutoPilotData.data.BackCourseHold;
                        NAV_status.Value = AutoPilotData.data.NavHold;
                        AB2_status.Value = AutoPilotData.data.BackCourseHold;
                        AB4_status.Value = 0;
                    }
                    else
                    {
                        BC_status.Value = 0;
                        NAV_status.Value = 0;
                        AB2_status.Value = 0;
                        AB4_status.Value = 0;
                    }
                }
                AB3_status.Value = AudioPanelData.data.InnerMarker;
                AB5_status.Value = AudioPanelData.data.OuterMarker;
                AB6_status.Value = AudioPanelData.data.MiddleMarker;
                AB7_status.Value = AutoPilotData.data.PitchMisTrim;
                // Night flags test exact equality with 1, so another nonzero marker value lights
                // the slider without blinking it. Each read tick rewrites these sliders, so a
                // blink restarts from the read value.
                VORNight = AB3_status.Value == 1;
                ILSNight = AB6_status.Value == 1;
                FARNight = AB5_status.Value == 1;
            }
            else
            {
                ClearSliders();
            }
            // Compares the lighting setting with two fixed strings to pick which night overlay to
            // drive; any other value leaves both overlays as they are. An overlay shows only when
            // IsDark is positive and night mode is enabled.
            if (InstrumentSettings.instrumentLighting == StringLookup.cm(-1057018661))
            {
                AB1_Night_group.Visible = (EnviroData.data.IsDark > 0 && InstrumentSettings.enableNightMode);
            }
            else if (InstrumentSettings.instrumentLighting == StringLookup.cm(-1057018683))
            {
                AB2_Night_group.Visible = (EnviroData.data.IsDark > 0 && InstrumentSettings.enableNightMode);
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// Zeroes all fifteen sliders; the night overlay groups are not touched.
    /// </summary>
    void ClearSliders()
    {
        AP_status.Value = 0;
        NAV_status.Value = 0;
        AB1_status.Value = 0;
        ALT_status.Value = 0;
        YD_status.Value = 0;
        HDG_status.Value = 0;
        AB4_status.Value = 0;
        AB2_status.Value = 0;
        GS_status.Value = 0;
        TOGA_status.Value = 0;
        BC_status.Value = 0;
        AB3_status.Value = 0;
        AB5_status.Value = 0;
        AB6_status.Value = 0;
        AB7_status.Value = 0;
    }

    /// <summary>
    /// Clearing happens every time the argument is false, not only when the flag changes from true.
    /// </summary>
    void SetProcessData(bool _Process)
    {
        if (!_Process)
        {
            ClearSliders();
        }
        ProcessData = _Process;
    }

    /// <summary>
    /// Wired to LockPositionItem.CheckedChanged, so zoom reset is disabled as soon as the form is
    /// locked and re-enabled when unlocked.
    /// </summary>
    private void contextMenuStrip1_Opening(object sender, EventArgs e)
    {
        ZoomResetItem.Enabled = !LockPositionItem.Checked;
    }

    /// <summary>
    /// Only the first set flag in the order VORNight, FARNight, ILSNight blinks; other markers at 1
    /// stay lit. A toggle lasts until the next read tick sets the slider back from the marker data.
    /// </summary>
    private void AB_timer_Tick(object sender, EventArgs e)
    {
        // make animation on timer on sliders when on animation is on.
        if (ProcessData)
        {
            if (VORNight)
            {
                if (AB3_status.Value == 1)
                {
                    AB3_status.Value = 0;
                }
                else
                {
                    AB3_status.Value = 1;
                }
            }
            else if (FARNight)
            {
                if (AB5_status.Value == 1)
                {
                    AB5_status.Value = 0;
                }
                else
                {
                    AB5_status.Value = 1;
                }
            }
            else if (ILSNight)
            {
                if (AB6_status.Value == 1)
                {
                    AB6_status.Value = 0;
                }
                else
                {
                    AB6_status.Value = 1;
                }
            }
        }
    }

    /// <summary>
    /// Disposes the container holding the context menu and both timers created in
    /// InitializeComponent; the unlicensed timer from the constructor is not in it.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
            components.Dispose();
        base.Dispose(disposing);
    }
    /// <summary>
    /// Builds the widget, context menu and two timers; the widget's drawing comes from a resource
    /// stream, and it forwards key and mouse events to the same handlers as the form. The form's
    /// DarkSlateGray background is also the transparency key, so only the widget's drawn parts are
    /// visible.
    /// </summary>
    private void InitializeComponent()
    {
        components = new Container();
        ComponentResourceManager resources = new ComponentResourceManager(typeof(AutoPilotIndicatorForm));
        AP_Widget = new IndicatorWidget();
        contextMenuStrip1 = new ContextMenuStrip(components);
        LockPositionItem = new ToolStripMenuItem();
        hideBezelItem = new ToolStripMenuItem();
        toolStripSeparator1 = new ToolStripSeparator();
        ZoomResetItem = new ToolStripMenuItem();
        toolStripSeparator2 = new ToolStripSeparator();
        Quit = new ToolStripMenuItem();
        EnviroAutoPilotReadTimer = new Timer(components);
        AB_timer = new Timer(components);
        contextMenuStrip1.SuspendLayout();
        SuspendLayout();
        // 
        // AP_Widget
        // 
        AP_Widget.AutoValidate = AutoValidate.EnablePreventFocusChange;
        AP_Widget.ContextMenuStrip = contextMenuStrip1;
        AP_Widget.Cursor = Cursors.Default;
        AP_Widget.HideFocusRectangle = true;
        AP_Widget.InstrumentationStream = resources.GetString(StringLookup.cm(-1057018639));
        AP_Widget.Location = new Point(0, 0);
        AP_Widget.Maximum = 0D;
        AP_Widget.Minimum = 0D;
        AP_Widget.Name = StringLookup.cm(-1057018858);
        AP_Widget.Size = new Size(280, 80);
        AP_Widget.SliderName = StringLookup.cm(-1057018871);
        AP_Widget.TabIndex = 1;
        AP_Widget.KeyDown += new KeyEventHandler(this.AutoPilotIndicatorForm_KeyDown);
        AP_Widget.MouseDown += new MouseEventHandler(AutoPilotIndicatorForm_MouseDown);
        AP_Widget.MouseUp += new MouseEventHandler(AutoPilotIndicatorForm_MouseUp);
        // 
        // contextMenuStrip1
        // 
        contextMenuStrip1.Font = new Font(StringLookup.cm(-1057018820), 9F);
        contextMenuStrip1.Items.AddRange(new ToolStripItem[] {
        LockPositionItem,
        hideBezelItem,
        toolStripSeparator1,
        ZoomResetItem,
        toolStripSeparator2,
        Quit});
        contextMenuStrip1.Name = StringLookup.cm(-1057018835);
        contextMenuStrip1.Size = new Size(186, 104);
        // 
        // LockPositionItem
        // 
        LockPositionItem.CheckOnClick = true;
        LockPositionItem.Image = (Image)resources.GetObject(StringLookup.cm(-1057018811));
        LockPositionItem.ImageAlign = ContentAlignment.MiddleLeft;
        LockPositionItem.Name = StringLookup.cm(-1057018780);
        LockPositionItem.Size = new Size(185, 22);
        LockPositionItem.Text = StringLookup.cm(-1057018495);
        LockPositionItem.ToolTipText = StringLookup.cm(-1057018435);
        LockPositionItem.CheckedChanged += new EventHandler(contextMenuStrip1_Opening);
        LockPositionItem.Click += new EventHandler(LockPositionItem_Click);
        // 
        // hideBezelItem
        // 
        hideBezelItem.CheckOnClick = true;
        hideBezelItem.Image = (Image)resources.GetObject(StringLookup.cm(-1057018425));
        hideBezelItem.Name = StringLookup.cm(-1057018388);
        hideBezelItem.Size = new Size(185, 22);
        hideBezelItem.Text = StringLookup.cm(-1057018749);
        hideBezelItem.Click += new EventHandler(hideBezelItem_Click);
        // 
        // toolStripSeparator1
        // 
        toolStripSeparator1.Name = StringLookup.cm(-1057018609);
        toolStripSeparator1.Size = new Size(182, 6);
        // 
        // ZoomResetItem
        // 
        ZoomResetItem.Image = (Image)resources.GetObject(StringLookup.cm(-1057018583));
        ZoomResetItem.Name = StringLookup.cm(-1057018557);
        ZoomResetItem.Size = new Size(185, 22);
        ZoomResetItem.Text = StringLookup.cm(-1057018505);
        ZoomResetItem.Click += new EventHandler(ZoomResetItem_Click);
        // 
        // toolStripSeparator2
        // 
        toolStripSeparator2.Name = StringLookup.cm(-1057018522);
        toolStripSeparator2.Size = new Size(182, 6);
        // 
        // Quit
        // 
        Quit.Image = (Image)resources.GetObject(StringLookup.cm(-1057019259));
        Quit.Name = StringLookup.cm(-1057019208);
        Quit.Size = new Size(185, 22);
        Quit.Text = StringLookup.cm(-1057019223);
        Quit.ToolTipText = StringLookup.cm(-1057019182);
        Quit.Click += new EventHandler(Quit_Click);
        // 
        // EnviroAutoPilotReadTimer
        // 
        EnviroAutoPilotReadTimer.Tick += new EventHandler(this.AutoPilotTimer_Tick);
        // 
        // AB_timer
        // 
        AB_timer.Interval = 500;
        AB_timer.Tick += new EventHandler(this.AB_timer_Tick);
        // 
        // AutoPilotIndicatorForm
        // 
        AutoScaleDimensions = new SizeF(6F, 13F);
        AutoScaleMode = AutoScaleMode.Font;
        BackColor = Color.DarkSlateGray;
        ClientSize = new Size(280, 80);
        ControlBox = false;
        Controls.Add(AP_Widget);
        DoubleBuffered = true;
        Font = new Font(StringLookup.cm(-1057019192), 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        ForeColor = SystemColors.ControlText;
        FormBorderStyle = FormBorderStyle.None;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = StringLookup.cm(-1057019163);
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.Manual;
        TopMost = true;
        TransparencyKey = Color.DarkSlateGray;
        Deactivate += new EventHandler(AutoPilotIndicatorForm_Deactivate);
        Load += new EventHandler(AutoPilotIndicatorForm_Load);
        KeyDown += new KeyEventHandler(this.AutoPilotIndicatorForm_KeyDown);
        MouseDown += new MouseEventHandler(AutoPilotIndicatorForm_MouseDown);
        MouseUp += new MouseEventHandler(AutoPilotIndicatorForm_MouseUp);
        contextMenuStrip1.ResumeLayout(false);
        ResumeLayout(false);
    }
}
