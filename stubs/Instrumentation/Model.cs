// Stand-in for the gauge library's object model (PerpetuumSoft.Instrumentation.Model), which no
// registry serves: only the members the form calls, plus what IndicatorWidget draws from.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace PerpetuumSoft.Instrumentation.Model
{
    public class InstrumentObject
    {
        internal string Name;
        internal Rectangle Bounds;
        internal Color Color;
        internal Instrument Owner;
    }

    public class Slider : InstrumentObject
    {
        double value;

        public double Value
        {
            get { return value; }
            set { if (this.value != value) { this.value = value; Owner.Recalculate(); } }
        }
    }

    public class Group : InstrumentObject
    {
        bool visible = true;

        public bool Visible
        {
            get { return visible; }
            set { if (visible != value) { visible = value; Owner.Recalculate(); } }
        }
    }

    public class Instrument
    {
        internal readonly List<InstrumentObject> Objects = new List<InstrumentObject>();
        public event EventHandler Changed;

        public InstrumentObject GetObject(string name)
        {
            return Objects.Find(o => o.Name == name);
        }

        public void Recalculate()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }
}
