/*
 * Reset wipes the data directory and settings, Start shows a fresh main window, and the extension
 * methods reach private fields, handlers and buttons by reflection. Answer polls the open windows
 * every 50 ms while a test blocks in a modal call, recording each dialog and message text and
 * closing it with a fixed result or a typed file path.
 */
using Client;
using Common;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

// Test helpers: reach a form's private controls and handlers, and answer the modal windows a job opens.
static class UI
{
    const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;

    public static void Reset()
    {
        if (Directory.Exists(MyGlobal.DataDir))
            Directory.Delete(MyGlobal.DataDir, true);
        Lasts.Instance = new Lasts();
        Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Desktop));
    }

    public static frmMain Start()
    {
        var f = new frmMain();
        f.Show();
        return f;
    }

    public static T Get<T>(this object o, string field) => (T)o.GetType().GetField(field, Any).GetValue(o);

    public static void Call(this object o, string method, params object[] args) =>
        o.GetType().GetMethod(method, Any).Invoke(o, args.Length > 0 ? args : new object[] { null, EventArgs.Empty });

    public static void Press(this Control f, string text) =>
        f.Controls.Cast<Control>().SelectMany(c => c.Controls.Cast<Control>().Prepend(c)).OfType<Button>().First(b => b.Text == text).PerformClick();

    public static List<TextBox> Boxes(this Control c) => c.Controls.OfType<TextBox>().ToList();
}

sealed class Answer : IDisposable
{
    public readonly List<string> Messages = new List<string>();
    public readonly List<Form> Dialogs = new List<Form>();
    private readonly Timer timer = new Timer { Interval = 50 };

    public Answer(string file = null, DialogResult result = DialogResult.OK)
    {
        timer.Tick += (s, e) =>
        {
            // Handled dialogs are skipped, so each is answered once even if it stays open across
            // ticks.
            foreach (var f in Application.OpenForms.Cast<Form>().Where(x => x.Modal && !Dialogs.Contains(x)).ToList())
            {
                Dialogs.Add(f);
                // Fields looked up by name are skipped when absent, so only forms carrying them
                // count as message boxes or file dialogs.
                if (f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(f) is string text)
                    Messages.Add(text);
                if (f.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(f) is FileDialog dlg)
                {
                    f.Controls.OfType<ComboBox>().Single(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
                    f.BeginInvoke((Action)(() => f.Press(dlg is SaveFileDialog ? "Save" : "Open")));
                }
                else
                {
                    f.DialogResult = result;
                }
            }
        };
        timer.Start();
    }

    public void Dispose() => timer.Dispose();
}
