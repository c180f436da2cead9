/*
 * Prints or previews a receipt on a single page. PrintPreview wires the PrintPage event to Draw.
 * Draw lays out the title, header fields, a bordered item table and footer lines in points from a
 * fixed left margin.
 */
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
            // With autoPrint set, the document goes straight to the printer, with no preview or
            // dialog.
            if (autoPrint)
            {
                doc.Print();
                return;
            }
            using (var dlg = new PrintPreviewDialog { Document = doc, Width = 900, Height = 650 })
                dlg.ShowDialog();
        }

        /// <summary>
        /// An empty label suppresses the whole field, value included, so a blank label hides that
        /// line on the printout.
        /// </summary>
        private static string Field(string label, string value) => label.IsNull() ? "" : $"{label}：{value}";

        private static void Draw(Graphics g, MyPrintRecord r)
        {
            // Points make the coordinates below independent of printer resolution. The width of
            // 504 points equals the six column widths added together: 144+72+58+58+79+93.
            g.PageUnit = GraphicsUnit.Point;
            using (var font = new Font(FontFamily.GenericSansSerif, 10f))
            using (var titleFont = new Font(FontFamily.GenericSansSerif, 18f, FontStyle.Bold))
            {
                var center = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
                var right = new StringFormat { Alignment = StringAlignment.Far };
                const int left = 36, width = 504;
                g.DrawString(r.Title, titleFont, Brushes.Black, new RectangleF(left, 20, width, 30), center);
                // A record dated in year 1982 prints an empty date. IsShowTime must be exactly
                // true for the time to be added.
                var date = r.DateTime.Year == 1982 ? "" : r.DateTime.ToString(r.IsShowTime == true ? "yyyy年MM月dd日 HH:mm" : "yyyy年MM月dd日");
                g.DrawString(Field(r.NoLabel, r.No), font, Brushes.Black, left, 58);
                g.DrawString(Field(r.DateTimeLabel, date), font, Brushes.Black, left + 324, 58);
                g.DrawString($"{Field(r.KinderLabel, r.Kinder)}    {Field(r.ClassLabel, r.Class)}", font, Brushes.Black, left, 76);
                g.DrawString(Field(r.PayTypeLabel, r.PayType), font, Brushes.Black, left + 324, 76);

                int[] widths = { 144, 72, 58, 58, 79, 93 };
                int y = 96;
                void Row(params string[] cells)
                {
                    // x starts at the left margin and grows by each column's width, so column i
                    // begins at left plus the widths before it. Callers pass at most six cells.
                    for (int i = 0, x = left; i < cells.Length; x += widths[i++])
                    {
                        g.DrawRectangle(Pens.Black, x, y, widths[i], 18);
                        g.DrawString(cells[i], font, Brushes.Black, new RectangleF(x, y, widths[i], 18), center);
                    }
                    // Each row is 18 points tall. With three details, the header, three items and
                    // the total end at y = 96 + 5*18 = 186, and the footer lines start from there.
                    y += 18;
                }
                Row(r.ColNameLabel, r.ColPriceLabel, r.ColCountLabel, r.ColUnitLabel, r.ColAmountLabel, r.ColRemarkLabel);
                foreach (var d in r.Details)
                {
                    // A detail without a name prints as an empty bordered row, so the table keeps
                    // its height.
                    if (d.Name.HasValue())
                        Row(d.Name, d.Price.ToString(), d.Count.ToString(), d.Unit, d.Amount.ToString("0.00"), d.Remark);
                    else
                        Row("", "", "", "", "", "");
                }
                // A zero total leaves the amount cell blank.
                Row("合计", "", "", "", r.Amount == 0 ? "" : r.Amount.ToString("0.00"), "");
                g.DrawString(Field(r.AmountHansLabel, r.AmountHans), font, Brushes.Black, left, y + 6);
                g.DrawString($"{Field(r.People1Label, r.People1)}    {Field(r.People2Label, r.People2)}", font, Brushes.Black, left, y + 24);
                g.DrawString(r.BottomText, font, Brushes.Black, left, y + 42);
                // CompanyText shares the BottomText line but is right-aligned across the full
                // width.
                g.DrawString(r.CompanyText, font, Brushes.Black, new RectangleF(left, y + 42, width, 18), right);
                // RightText sits right-aligned at y 40, between the title and the number line.
                g.DrawString(r.RightText, font, Brushes.Black, new RectangleF(left, 40, width, 18), right);
            }
        }
    }
}
