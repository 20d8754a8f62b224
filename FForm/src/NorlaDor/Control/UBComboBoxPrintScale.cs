/*
 * Provides two owner-drawn combo boxes for printing: one picks a zoom factor from a fixed list and
 * shows it as a percentage, the other lists the installed printers. The scale box keeps the value
 * it draws in selectedScale. Both the ViewRate setter and a selection change write selectedScale,
 * and OnDrawText reads it, so the drawn text follows whichever of them ran last.
 */
using System.Drawing;
using System.Drawing.Printing;
using System.Printing;

namespace NorlaDor.Control
{
    public class UBComboBoxPrintScale : UBComboBox
    {
        public float ViewRate
        {
            get
            {
                // With nothing selected, setting ViewRate to 1 selects the 100% entry, so the next
                // line reads a real item.
                if (SelectedIndex == -1) ViewRate = 1f;
                return (Items[SelectedIndex] as ScaleItem).Scale;
            }
            set
            {
                // Items are matched by exact float equality. A value not in the list leaves the
                // selection as it was, but it is still stored and drawn.
                for (int i = 0; i < Items.Count; i++)
                {
                    if ((Items[i] as ScaleItem).Scale == value)
                    {
                        this.SelectedIndex = i;
                        break;
                    }
                }
                selectedScale.Scale = value;
                this.Invalidate();
            }
        }

        protected ScaleItem selectedScale = new ScaleItem(1.0f);
        public UBComboBoxPrintScale()
        {
            Items.Add(new ScaleItem(0.25f));
            Items.Add(new ScaleItem(0.5f));
            Items.Add(new ScaleItem(0.75f));
            Items.Add(new ScaleItem(1.0f));
            Items.Add(new ScaleItem(1.25f));
            Items.Add(new ScaleItem(1.5f));
            Items.Add(new ScaleItem(2.0f));
            Items.Add(new ScaleItem(3.0f));

        }

        protected class ScaleItem
        {
            protected float scale;
            public float Scale
            {
                get { return scale; }
                set { scale = value; }
            }
            public ScaleItem(float scale)
            {
                this.scale = scale;
            }

            public override string ToString()
            {
                
                // Truncates to tenths of a percent: 0.25 gives 250, then 25, shown as "25%", and
                // 1.25 gives "125%".
                float rate = ((int)(scale * 1000)) / 10f;
                return string.Format("{0}%", rate);
            }
        }
        protected override void OnSelectedIndexChanged(System.EventArgs e)
        {
            selectedScale.Scale =(Items[this.SelectedIndex] as ScaleItem).Scale;
            base.OnSelectedIndexChanged(e);
            this.Invalidate();
        }
        protected override void OnDrawText(System.Drawing.Graphics g, Font font, SolidBrush fontcolor, RectangleF rc, StringFormat sf)
        {
            g.DrawString(selectedScale.ToString(), font, fontcolor, rc,sf);
        }

    }

    public class UBComboBoxPrintList : UBComboBox
    {
        public UBComboBoxPrintList()
        {
            // Each entry is a printer name string from the installed printer collection.
            for(int i=0; i<PrinterSettings.InstalledPrinters.Count; i++)
                Items.Add(PrinterSettings.InstalledPrinters[i]);
        }
    }
}
