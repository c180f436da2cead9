/*
 * Base for small fixed-size dialogs that stack labelled controls from top to bottom and end with a
 * confirm button.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Client
{
    public class frmDialog : Form
    {
        /// <summary>
        /// Next free y position, advanced after each added control.
        /// </summary>
        private int top = 12;

        public frmDialog(string title)
        {
            Text = title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
        }

        protected T Add<T>(string label, T control) where T : Control
        {
            Controls.Add(new Label { Text = label, Left = 12, Top = top + 3, AutoSize = true });
            // Labels sit at x 12 and controls at x 100, 200 wide. With controls 20 high, three
            // rows leave top at 96.
            control.SetBounds(100, top, 200, control.Height);
            Controls.Add(control);
            top += control.Height + 8;
            return control;
        }

        /// <summary>
        /// Call this after the last Add, because the client height is taken from top. The button
        /// also answers the Enter key.
        /// </summary>
        protected Button AddOK(string text, EventHandler click)
        {
            var button = new Button { Text = text, Left = 225, Top = top };
            button.Click += click;
            Controls.Add(button);
            AcceptButton = button;
            ClientSize = new Size(312, top + 35);
            return button;
        }
    }
}
