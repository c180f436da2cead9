/*
 * Drives the client's menu handlers and setting dialogs on a freshly reset store, calling private
 * handlers through UI's reflection helpers while Answer dismisses the modal boxes they open, then
 * checks results through the DT* singletons, Lasts or saved files.
 */
using Client;
using Common;
using DataAgent;
using Entity;
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// xUnit builds a new instance per test, so every test starts with no data and fresh settings.
    /// </summary>
    public MenuTests() => UI.Reset();

    /// <summary>
    /// Amount is the number's length, so A counts 1 and BB counts 2.
    /// </summary>
    private static void Record(string no, string date, bool disabled = false) =>
        new DataBaseHelper().SaveRecord(new MyPrintRecord { Id = no, No = no, DateTime = DateTime.Parse(date), Amount = no.Length, IsDisabled = disabled }, out _);

    [Fact]
    public void Backup_restore_and_initialize_the_database()
    {
        Record("A", "2026-11-01");
        Record("BB", "2026-11-02");
        var f = UI.Start();
        var file = Path.Combine(MyGlobal.BackupDir, "t.bak");
        // Answer types the backup path into the file dialog; deleting A between backup and restore
        // shows that restore brings it back.
        using (new Answer(file))
            f.Call("tsmi备份数据库_Click");
        DTPrintRecord.Instance.Delete("A");
        using (new Answer(file))
            f.Call("tsmi还原数据库_Click");
        Assert.Equal(2, DTPrintRecord.Instance.GetList(null).Count);
        using (new Answer())
            f.Call("tsmi初始化数据库_Click");
        Assert.Empty(DTPrintRecord.Instance.GetList(null));
    }

    [Fact]
    public void Auto_backup_copies_once_a_day_when_on()
    {
        Record("A", "2026-11-01");
        var file = Path.Combine(MyGlobal.BackupDir, $"auto{DateTime.Now:yyyyMMdd}.bak");
        AutoBackupHelper.Instance.Backup();
        Assert.False(File.Exists(file));
        // Yes turns auto backup on; before that a backup writes nothing, and after it adding BB
        // and backing up again still leaves one record, so a day's file is written only once.
        using (new Answer(result: DialogResult.Yes))
            UI.Start().Call("tsmi自动备份设置_Click");
        AutoBackupHelper.Instance.Backup();
        Record("BB", "2026-11-02");
        AutoBackupHelper.Instance.Backup();
        Assert.Single(file.LoadXml<MyDatabase>().Records);
    }

    [Fact]
    public void Chart_sums_each_month_without_voided_receipts()
    {
        Record("A", "2026-11-01");
        Record("BB", "2026-12-01");
        Record("CCC", "2026-12-02", true);
        // Voided CCC is left out, so December keeps only BB: one receipt, amount 2.
        var months = new frmChart().Get<System.Collections.Generic.List<(string, int, decimal)>>("months");
        Assert.Equal(new[] { ("2026-11", 1, 1m), ("2026-12", 1, 2m) }, months);
    }

    private static DataGridViewRowCollection Open(Form f)
    {
        f.Show();
        return f.Controls.OfType<DataGridView>().Single().Rows;
    }

    [Fact]
    public void A_list_dialog_saves_named_entries_and_deletes_the_selected()
    {
        var f = new frmPeopleSetting();
        var rows = Open(f);
        rows.Add("赵老师");
        // The blank row must be skipped on save, leaving one stored entry keyed by To32MD5 of the
        // name.
        rows.Add("");
        Assert.False(f.IsModify);
        using (new Answer())
            f.Press("保存");
        Assert.True(f.IsModify);
        Assert.Equal("赵老师".To32MD5(), DTPeople.Instance.Get().Single().Id);

        // Selection moves from the blank row to the saved one, so deleting it and saving empties
        // the store.
        rows[1].Selected = false;
        rows[0].Selected = true;
        f.Press("删除");
        using (new Answer())
            f.Press("保存");
        Assert.Empty(DTPeople.Instance.Get());
    }

    [Fact]
    public void Each_list_dialog_keeps_its_own_fields_and_keys()
    {
        var kinder = new frmKinderSetting("一班");
        Open(kinder).Add("小明");
        var goods = new frmGoodsSetting();
        Open(goods).Add("学费", "300", "月");
        var payType = new frmPayTypeSetting();
        Open(payType).Add("现金");
        using (new Answer())
            foreach (var f in new Form[] { kinder, goods, payType })
                f.Press("保存");
        // Each form reports its own modified flag after saving, and the pupil gets the class
        // passed to frmKinderSetting.
        Assert.True(goods.IsChange && payType.IsModified);
        Assert.Equal("一班", DTKinder.Instance.GetList("一班").Single().ClassId);
        Assert.Equal("现金", DTPayType.Instance.Get().Single().Id);

        var row = UI.Start().Get<ucRecordDetail2>("ucRecordDetail21");
        var name = row.Controls.OfType<ComboBox>().Single();
        // Choosing the first goods and raising the commit event fills price and unit; skipping
        // index 1 of the first three boxes drops count.
        name.SelectedIndex = 0;
        name.Call("OnSelectionChangeCommitted", EventArgs.Empty);
        Assert.Equal(new[] { "300", "月" }, row.Boxes().Take(3).Where((x, i) => i != 1).Select(x => x.Text));
    }

    [Fact]
    public void A_password_changes_only_with_the_old_one_and_a_matching_repeat()
    {
        // Each case runs on what the previous one left: a mismatched repeat fails, an empty old
        // password then works, after which the empty old one is refused; a disposed dialog marks
        // success.
        foreach (var (old, repeat, changed) in new[] { ("", "x", false), ("", "new", true), ("", "new", false), ("new", "new", true) })
        {
            var f = new frmChangePassword();
            f.Show();
            var boxes = f.Boxes();
            boxes[0].Text = old;
            boxes[1].Text = "new";
            boxes[2].Text = repeat;
            using (new Answer())
                f.Press("确定");
            Assert.Equal(changed, f.IsDisposed);
        }
        Assert.Equal("new".To32MD5(), Lasts.Instance.CurrentSetting.Password);
    }

    [Fact]
    public void The_number_takes_the_set_prefix_and_length()
    {
        var f = new frmNoSetting();
        f.Show();
        f.Boxes()[0].Text = "SJ";
        f.Controls.OfType<NumericUpDown>().Single().Value = 4;
        f.Press("保存");
        var main = UI.Start();
        // Prefix SJ, today's date and a 4-digit serial; once 0001 is stored the next is 0002.
        var no = "SJ" + DateTime.Now.ToString("yyyyMMdd");
        Assert.Equal(no + "0001", main.Get<TextBox>("txtNo").Text);
        Record(no + "0001", "2026-12-01");
        Assert.Equal(no + "0002", NoHelperRecod.Instance.CreateNo());
    }

    [Fact]
    public void Registration_is_refused_and_not_stored()
    {
        var f = new frmLicense();
        f.Show();
        f.Boxes()[1].Text = "ANY-CODE";
        using (var a = new Answer())
        {
            f.Press("注册");
            Assert.Equal("注册码无效，注册失败。", a.Messages.Single());
        }
        // A refused code sets neither the form's Success flag nor a stored registration code.
        Assert.False(f.Success || LicenseHelper.HasRegCode());
    }

    [Fact]
    public void The_update_check_compares_versions()
    {
        using (new Answer())
        {
            // With no update source nothing newer is reported; a file holding 9.9.9 as UpdateUrl
            // is then read as newer.
            Assert.False(UpdateHelper.Update());
            var file = Path.GetTempFileName();
            File.WriteAllText(file, "9.9.9");
            Lasts.Instance.CurrentSetting.UpdateUrl = file;
            Assert.True(UpdateHelper.Update());
        }
    }
}
