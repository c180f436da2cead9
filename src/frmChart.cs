/*
 * Monthly statistics chart. The constructor groups receipts that are not marked void by yyyy-MM
 * into a count and a sum. OnPaint draws one bar per month, scaled to the largest sum.
 */
using DataAgent;
using Entity;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Client
{
    public class frmChart : Form
    {
        public bool UpdatedBarCode;
        private readonly List<(string Month, int Count, decimal Sum)> months;

        public frmChart()
        {
            Text = "统计";
            ClientSize = new Size(640, 400);
            StartPosition = FormStartPosition.CenterParent;
            DoubleBuffered = ResizeRedraw = true;
            // Month keys sort as text, which is chronological for yyyy-MM.
            months = DTPrintRecord.Instance.GetList(new MyPrintRecordFilter()).Where(x => x.IsDisabled != true)
                .GroupBy(x => x.DateTime.ToString("yyyy-MM")).OrderBy(g => g.Key)
                .Select(g => (g.Key, g.Count(), g.Sum(x => x.Amount))).ToList();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var max = months.Select(x => x.Sum).DefaultIfEmpty().Max();
            // Math.Max avoids division by zero when there are no months. In the 640x400 client
            // area with three months, each slot is 200 pixels wide and bars can reach 310 pixels
            // high.
            int width = (ClientSize.Width - 40) / Math.Max(1, months.Count), bottom = ClientSize.Height - 30, height = bottom - 60;
            for (int i = 0; i < months.Count; i++)
            {
                // A month summing 100 against a maximum of 200 gets a 155-pixel bar. A zero
                // maximum draws flat bars.
                int bar = max == 0 ? 0 : (int)(height * months[i].Sum / max), x = 20 + i * width + 5;
                e.Graphics.FillRectangle(Brushes.SteelBlue, x, bottom - bar, width - 10, bar);
                e.Graphics.DrawString($"{months[i].Sum}\n{months[i].Count}笔", Font, Brushes.Black, x, bottom - bar - 36);
                e.Graphics.DrawString(months[i].Month, Font, Brushes.Black, x, bottom + 5);
            }
        }
    }
}
