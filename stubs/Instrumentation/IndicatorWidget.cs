// Stand-in for the gauge library's widget (PerpetuumSoft.Instrumentation.Windows.Forms): builds the
// instrument from a text of one object a line ("Slider|Group name x y width height color") and
// draws it plainly, scaled by ZoomScale: groups as frames, sliders lit when Value > 0.
using PerpetuumSoft.Instrumentation.Model;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PerpetuumSoft.Instrumentation.Windows.Forms
{
    public class IndicatorWidget : UserControl
    {
        double zoomScale = 1;

        public IndicatorWidget()
        {
            DoubleBuffered = true;
        }

        public Instrument Instrument { get; private set; } = new Instrument();
        public bool HideFocusRectangle { get; set; }
        public double Maximum { get; set; }
        public double Minimum { get; set; }
        public string SliderName { get; set; }

        public double ZoomScale
        {
            get { return zoomScale; }
            set { zoomScale = value; Invalidate(); }
        }

        public string InstrumentationStream
        {
            set
            {
                Instrument = new Instrument();
                Instrument.Changed += (s, e) => Invalidate();
                foreach (string line in value.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] f = line.Trim().Split(' ');
                    InstrumentObject o = f[0] == "Slider" ? (InstrumentObject)new Slider() : new Group();
                    o.Name = f[1];
                    o.Bounds = new Rectangle(int.Parse(f[2]), int.Parse(f[3]), int.Parse(f[4]), int.Parse(f[5]));
                    o.Color = Color.FromName(f[6]);
                    o.Owner = Instrument;
                    Instrument.Objects.Add(o);
                }
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.ScaleTransform((float)zoomScale, (float)zoomScale);
            foreach (InstrumentObject o in Instrument.Objects)
            {
                Slider slider = o as Slider;
                if (slider != null)
                {
                    using (Brush brush = new SolidBrush(slider.Value > 0 ? o.Color : Color.FromArgb(40, 40, 40)))
                        e.Graphics.FillRectangle(brush, o.Bounds);
                }
                else if (((Group)o).Visible)
                {
                    using (Pen pen = new Pen(o.Color, 3))
                        e.Graphics.DrawRectangle(pen, o.Bounds);
                }
            }
        }
    }
}
