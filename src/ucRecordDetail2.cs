/*
 * One editable receipt line: a goods combo plus price, count, unit, read-only amount and remark
 * boxes in a 343-pixel row. Each edit is written into m, and price or count edits recompute the
 * amount and raise AmountChanged. BindGoods fills the goods choices, BindData loads an existing
 * line and CreateNew stacks empty rows into a container.
 */
using Common;
using Entity;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Client
{
    public class ucRecordDetail2 : UserControl
    {
        public MyPrintRecordDetail m = new MyPrintRecordDetail();
        public event Action AmountChanged;
        private readonly ComboBox cmbName = new ComboBox { Width = 80 };
        /// <summary>
        /// Boxes sit left to right with a 2-pixel gap: 0+80+2 gives 82, 82+50+2 gives 134, and so
        /// on until the remark ends at 342 inside the 343-wide row.
        /// </summary>
        private readonly TextBox txtPrice = new TextBox { Left = 82, Width = 50 };
        private readonly TextBox txtCount = new TextBox { Left = 134, Width = 45 };
        private readonly TextBox txtUnit = new TextBox { Left = 181, Width = 40 };
        private readonly TextBox txtAmount = new TextBox { Left = 223, Width = 55, ReadOnly = true };
        private readonly TextBox txtRemark = new TextBox { Left = 280, Width = 62 };

        public ucRecordDetail2()
        {
            Size = new System.Drawing.Size(343, 30);
            // This order fixes the order of Controls, so the text boxes enumerate as price, count,
            // unit, amount, remark, which the tests index by position.
            Controls.AddRange(new Control[] { cmbName, txtPrice, txtCount, txtUnit, txtAmount, txtRemark });
            cmbName.TextChanged += (s, e) => m.Name = cmbName.Text;
            cmbName.SelectionChangeCommitted += (s, e) =>
            {
                var goods = (MyGoods)cmbName.SelectedItem;
                txtPrice.Text = goods.Price.ToString();
                txtUnit.Text = goods.Unit;
            };
            txtPrice.TextChanged += (s, e) => { m.Price = txtPrice.Text.ToDecimal(0); UpdateTotalAmount(true); };
            txtCount.TextChanged += (s, e) => { m.Count = txtCount.Text.ToDecimal(0); UpdateTotalAmount(true); };
            txtUnit.TextChanged += (s, e) => m.Unit = txtUnit.Text;
            txtRemark.TextChanged += (s, e) => m.Remark = txtRemark.Text;
        }

        public void BindGoods(List<MyGoods> list)
        {
            cmbName.Items.Clear();
            cmbName.Items.AddRange(list.ToArray());
        }

        public void BindData(MyPrintRecordDetail detail)
        {
            // m becomes a copy, so later edits write into that copy rather than the caller's
            // detail; the assignments below refire the TextChanged handlers into it.
            m = new MyPrintRecordDetail { Name = detail.Name, Price = detail.Price, Count = detail.Count, Unit = detail.Unit, Remark = detail.Remark };
            cmbName.Text = detail.Name;
            txtPrice.Text = detail.Price == 0 ? "" : detail.Price.ToString();
            txtCount.Text = detail.Count == 0 ? "" : detail.Count.ToString();
            txtUnit.Text = detail.Unit;
            txtRemark.Text = detail.Remark;
            UpdateTotalAmount(true);
        }

        public void UpdateTotalAmount(bool raise)
        {
            // Amount is read from RowTotal, so m.Price and m.Count must already hold the current
            // values; a zero amount shows as an empty box.
            m.Amount = m.RowTotal;
            txtAmount.Text = m.Amount == 0 ? "" : m.Amount.ToString();
            if (raise)
                AmountChanged?.Invoke();
        }

        public bool IsValidDetail() => m.Name.HasValue();

        public static void CreateNew(Control parent, int count, int width)
        {
            // Row i sits at i*33, leaving 3 pixels below each 30-pixel row; the third row starts
            // at 66.
            for (int i = 0; i < count; i++)
                parent.Controls.Add(new ucRecordDetail2 { Width = width, Top = i * 33 });
        }
    }
}
