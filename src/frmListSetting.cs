/*
 * Generic grid editor for a MyBase list. Columns come from "Property:Header" pairs read through
 * reflection, and rows load from the table. Save rebuilds every entity from the grid and replaces
 * the stored list.
 */
using Common;
using DataAgent;
using Entity;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Client
{
    public class frmListSetting<T> : Form where T : MyBase, new()
    {
        public bool IsModify;
        /// <summary>
        /// Hook run on each rebuilt entity after its Id is set; subclasses use it to fill extra
        /// fields.
        /// </summary>
        protected Action<T> fill = m => { };

        public frmListSetting(string title, DTBase<T> table, Func<string, string> key, params string[] columns)
        {
            Text = title;
            ClientSize = new Size(420, 320);
            StartPosition = FormStartPosition.CenterParent;
            var grid = new DataGridView { Dock = DockStyle.Fill, SelectionMode = DataGridViewSelectionMode.FullRowSelect };
            // The part before ':' must name a string or decimal property of T.
            var props = columns.Select(x => typeof(T).GetProperty(x.Split(':')[0])).ToArray();
            foreach (var column in columns.Select(x => x.Split(':')))
                grid.Columns.Add(column[0], column[1]);
            foreach (var m in table.GetList())
                grid.Rows.Add(props.Select(p => p.GetValue(m)).ToArray());
            var btnSave = new Button { Text = "保存" };
            btnSave.Click += (s, e) =>
            {
                grid.EndEdit();
                var list = new List<T>();
                foreach (DataGridViewRow row in grid.Rows)
                {
                    var m = new T();
                    for (int i = 0; i < props.Length; i++)
                    {
                        var text = Convert.ToString(row.Cells[i].Value);
                        // Decimal columns parse with 0 for text that cannot be read; all other
                        // columns store the text.
                        props[i].SetValue(m, props[i].PropertyType == typeof(decimal) ? (object)text.ToDecimal(0) : text);
                    }
                    // Ids come from names, so two rows with the same name get the same Id.
                    m.Id = key(m.Name);
                    fill(m);
                    // Rows without a name, including the grid's empty new-row line, are dropped.
                    if (m.Name.HasValue())
                        list.Add(m);
                }
                table.SaveAll(list);
                IsModify = true;
                MyAlert.Information("已保存。");
            };
            var btnDelete = new Button { Text = "删除" };
            btnDelete.Click += (s, e) =>
            {
                // Removes rows from the grid only; the store changes on the next Save.
                foreach (var row in grid.SelectedRows.Cast<DataGridViewRow>().Where(x => !x.IsNewRow).ToList())
                    grid.Rows.Remove(row);
            };
            var panel = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 32, FlowDirection = FlowDirection.RightToLeft };
            panel.Controls.AddRange(new Control[] { btnSave, btnDelete });
            Controls.Add(grid);
            Controls.Add(panel);
        }
    }
}
