using Entity;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Common
{
    public class MyPrintHelper
    {
        public void PrintPreview(MyPrintRecord record, bool autoPrint)
        {
            var doc = new PrintDocument { DocumentName = record.Title };
            doc.PrintPage += (s, e) => Draw(e.Graphics, record);
            if (autoPrint)
            {
                doc.Print();
                return;
            }
            using (var dlg = new PrintPreviewDialog { Document = doc, Width = 900, Height = 650 })
                dlg.ShowDialog();
        }

        private static string Field(string label, string value) => label.IsNull() ? "" : $"{label}：{value}";

        private static void Draw(Graphics g, MyPrintRecord r)
        {
            using (var font = new Font(FontFamily.GenericSansSerif, 10f))
            using (var titleFont = new Font(FontFamily.GenericSansSerif, 18f, FontStyle.Bold))
            {
                var center = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
                const int left = 50, width = 700;
                g.DrawString(r.Title, titleFont, Brushes.Black, new RectangleF(left, 30, width, 40), center);
                var date = r.DateTime.Year == 1982 ? "" : r.DateTime.ToString(r.IsShowTime == true ? "yyyy年MM月dd日 HH:mm" : "yyyy年MM月dd日");
                g.DrawString(Field(r.NoLabel, r.No), font, Brushes.Black, left, 80);
                g.DrawString(Field(r.DateTimeLabel, date), font, Brushes.Black, left + 450, 80);
                g.DrawString($"{Field(r.KinderLabel, r.Kinder)}    {Field(r.ClassLabel, r.Class)}", font, Brushes.Black, left, 105);
                g.DrawString(Field(r.PayTypeLabel, r.PayType), font, Brushes.Black, left + 450, 105);

                int[] widths = { 200, 100, 80, 80, 110, 130 };
                int y = 130;
                void Row(params string[] cells)
                {
                    for (int i = 0, x = left; i < cells.Length; x += widths[i++])
                    {
                        g.DrawRectangle(Pens.Black, x, y, widths[i], 25);
                        g.DrawString(cells[i], font, Brushes.Black, new RectangleF(x, y, widths[i], 25), center);
                    }
                    y += 25;
                }
                Row(r.ColNameLabel, r.ColPriceLabel, r.ColCountLabel, r.ColUnitLabel, r.ColAmountLabel, r.ColRemarkLabel);
                foreach (var d in r.Details)
                {
                    if (d.Name.HasValue())
                        Row(d.Name, d.Price.ToString(), d.Count.ToString(), d.Unit, d.Amount.ToString("0.00"), d.Remark);
                    else
                        Row("", "", "", "", "", "");
                }
                Row("合计", "", "", "", r.Amount == 0 ? "" : r.Amount.ToString("0.00"), "");
                g.DrawString(Field(r.AmountHansLabel, r.AmountHans), font, Brushes.Black, left, y + 8);
                g.DrawString($"{Field(r.People1Label, r.People1)}    {Field(r.People2Label, r.People2)}", font, Brushes.Black, left, y + 33);
                g.DrawString(r.BottomText, font, Brushes.Black, left, y + 58);
                g.DrawString(r.CompanyText, font, Brushes.Black, new RectangleF(left, y + 58, width, 25), new StringFormat { Alignment = StringAlignment.Far });
                g.DrawString(r.RightText, font, Brushes.Black, left + width + 10, 130, new StringFormat(StringFormatFlags.DirectionVertical));
            }
        }
    }
}
