/*
 * Covers the main receipt window: starting number, row and total arithmetic, save checks, the
 * history grid, class and pupil filtering, font persistence, print preview and Excel export. Each
 * test resets storage and seeds two classes with one pupil each, and Receipt fills two lines worth
 * 10×2 + 5×3 = 35.
 */
using Client;
using Common;
using DataAgent;
using Entity;
using NPOI.HSSF.UserModel;
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

public class ReceiptTests
{
    private static readonly string Today = DateTime.Now.ToString("yyyyMMdd");

    public ReceiptTests()
    {
        UI.Reset();
        DTClass.Instance.SaveAll(new[] { "一班", "二班" }.Select(x => new MyClass { Id = x, Name = x }).ToList());
        DTKinder.Instance.Save(new MyKinder { Id = "小明", Name = "小明", ClassId = "一班" });
        DTKinder.Instance.Save(new MyKinder { Id = "小红", Name = "小红", ClassId = "二班" });
    }

    private static void Row(ucRecordDetail2 row, string name, string price, string count)
    {
        row.Controls.OfType<ComboBox>().Single().Text = name;
        // Boxes skips the combo, so index 0 is price, 1 count and 3 the amount.
        row.Boxes()[0].Text = price;
        row.Boxes()[1].Text = count;
    }

    private static frmMain Receipt(string people1 = "赵老师", string goods1 = "学费", string goods2 = "书费")
    {
        var f = UI.Start();
        // Index 1 because index 0 is an empty entry, as the filter test's leading null name shows.
        f.Get<ComboBox>("cmbKinder").SelectedIndex = 1;
        f.Get<ComboBox>("cmbClass").SelectedIndex = 1;
        f.Get<ComboBox>("cmbPeople1").Text = people1;
        f.Get<ComboBox>("cmbPeople2").Text = "钱老师";
        Row(f.Get<ucRecordDetail2>("ucRecordDetail21"), goods1, "10", "2");
        Row(f.Get<ucRecordDetail2>("ucRecordDetail22"), goods2, "5", "3");
        return f;
    }

    private static Answer Save(frmMain f)
    {
        // Messages are read after the block ends; disposing stops the timer but keeps what it
        // collected.
        using (var a = new Answer())
        {
            f.Call("btnSave_Click");
            return a;
        }
    }

    [Fact]
    public void Start_opens_a_new_receipt()
    {
        var f = UI.Start();
        Assert.Equal($"{frmHelp.AppName} v{frmHelp.AppVersion}", f.Text);
        Assert.Equal("收款收据", f.Get<TextBox>("txtTitle").Text);
        // With default settings the number is SK, today's date and a three-digit serial starting
        // at 001.
        Assert.Equal("SK" + Today + "001", f.Get<TextBox>("txtNo").Text);
    }

    [Fact]
    public void Rows_fill_their_amounts_and_the_total_and_New_clears_them()
    {
        var f = Receipt();
        var row = f.Get<ucRecordDetail2>("ucRecordDetail21");
        // 10 × 2 = 20 for the first row and 20 + 5 × 3 = 35 for the total.
        Assert.Equal("20", row.Boxes()[3].Text);
        Assert.Equal("35", f.Get<TextBox>("txtAmount").Text);
        f.Call("btnNew_Click");
        Assert.Equal("", row.Boxes()[0].Text);
    }

    [Fact]
    public void Save_checks_the_input_and_gives_a_taken_number_the_next_one()
    {
        var f = Receipt();
        f.Get<TextBox>("txtNo").Text = "";
        // Validation reports one problem at a time, a blank number and then no pupil, and neither
        // attempt stores a record.
        Assert.Equal("请输入单号。", Save(f).Messages.Single());
        f.Get<TextBox>("txtNo").Text = "SK" + Today + "001";
        f.Get<ComboBox>("cmbKinder").SelectedIndex = 0;
        Assert.Equal("请选择学生。", Save(f).Messages.Single());
        Assert.Empty(DTPrintRecord.Instance.GetList(null));

        f = Receipt();
        Save(f);
        // A second receipt under the taken 001 is saved as 002, but its people and goods are not
        // added to the lists, which keep only the first receipt's.
        f = Receipt("张三", "小米", "大米");
        f.Get<TextBox>("txtNo").Text = "SK" + Today + "001";
        Save(f);
        Assert.Equal("SK" + Today + "002", f.Get<TextBox>("txtNo").Text);
        Assert.Equal(2, DTPrintRecord.Instance.GetList(null).Count);
        Assert.Equal("赵老师", DTPeople.Instance.Get().Single().Name);
        Assert.Equal(new[] { "学费", "书费" }, DTGoods.Instance.GetList().Select(x => x.Name));
    }

    [Fact]
    public void History_shows_copies_deletes_and_voids_receipts()
    {
        Save(Receipt());
        var f = UI.Start();
        var grid = f.Get<DataGridView>("dataGridView1");
        // Viewing before a search has no current row and must not throw; after the search, row 0
        // loads the saved receipt back.
        f.Call("tsmi查看明细_Click");
        f.Call("btnSearch_Click");
        grid.CurrentCell = grid.Rows[0].Cells[0];
        f.Call("tsmi查看明细_Click");
        Assert.Equal("35", f.Get<TextBox>("txtAmount").Text);
        Assert.Equal("小明", f.Get<ComboBox>("cmbKinder").Text);

        f.Call("tsmi以此新建_Click");
        var row = f.Get<ucRecordDetail2>("ucRecordDetail21");
        row.Boxes()[1].Text = "7";
        Save(f);
        // Saving the copy with count 7 makes a second receipt, while viewing again still shows
        // count 2 for the original.
        f.Call("tsmi查看明细_Click");
        Assert.Equal("2", row.Boxes()[1].Text);
        f.Call("btnSearch_Click");
        Assert.Contains("SK" + Today + "002", grid.Rows.Cast<DataGridViewRow>().Select(x => x.Cells[0].Value));
        Assert.Equal(2, grid.Rows.Count);

        grid.Rows[0].Selected = true;
        // Voiding greys row 0; deleting row 1 then leaves only the voided receipt stored.
        using (new Answer())
            f.Call("tsmi作废_Click");
        Assert.Equal(Color.Gray, grid.Rows[0].DefaultCellStyle.ForeColor);
        grid.ClearSelection();
        grid.Rows[1].Selected = true;
        using (new Answer())
            f.Call("tsmi删除_Click");
        Assert.True(DTPrintRecord.Instance.GetList(null).Single().IsDisabled);
    }

    [Fact]
    public void A_class_narrows_the_pupils_and_a_pupil_picks_its_class()
    {
        var f = UI.Start();
        var cmbClass = f.Get<ComboBox>("cmbClass");
        var cmbKinder = f.Get<ComboBox>("cmbKinder");
        // Index 2 is the second class, leaving the empty entry plus its pupil; choosing a pupil
        // with no class selected fills the class from the pupil.
        cmbClass.SelectedIndex = 2;
        f.Call("cmbClass_SelectedIndexChanged");
        Assert.Equal(new[] { null, "小红" }, cmbKinder.Items.Cast<MyKinder>().Select(x => x.Name));
        cmbClass.SelectedIndex = 0;
        cmbKinder.SelectedIndex = 1;
        f.Call("cmbKinder_SelectedIndexChanged");
        Assert.Equal("二班", cmbClass.Txt());
        Assert.Equal("小红", cmbKinder.Txt());
    }

    [Fact]
    public void The_window_font_is_kept_on_closing()
    {
        var f = UI.Start();
        f.Font = new Font(FontFamily.GenericSerif, 13f);
        f.Call("frmMain_FormClosing", null, new FormClosingEventArgs(CloseReason.UserClosing, false));
        // A new Lasts instance shows the 13-point size outlived the in-memory settings, so
        // FormClosing stored it.
        Lasts.Instance = new Lasts();
        Assert.Equal(13f, Lasts.Instance.CurrentSetting.Last.Font.ToFont().Size);
    }

    [Fact]
    public void Preview_draws_the_receipt_and_the_blank_form()
    {
        foreach (var button in new[] { "btnPrintPreview_Click", "btnEmpty_Click" })
        {
            var f = Receipt();
            using (var a = new Answer())
            {
                f.Call(button);
                // The preview document is printed again into a PreviewPrintController so its page
                // bitmap can be read; among every fourth pixel of the centre column, one with red
                // below 128 shows something was drawn.
                var controller = new PreviewPrintController();
                var doc = ((PrintPreviewDialog)a.Dialogs.Single()).Document;
                doc.PrintController = controller;
                doc.Print();
                var page = (Bitmap)controller.GetPreviewPageInfo().Single().Image;
                Assert.Contains(Enumerable.Range(0, page.Height / 4), y => page.GetPixel(page.Width / 2, y * 4).R < 128);
            }
        }
    }

    [Fact]
    public void Export_writes_the_viewed_receipt_to_a_sheet()
    {
        var f = Receipt();
        var file = Path.Combine(MyGlobal.DataDir, "r.xls");
        using (var a = new Answer(file))
        {
            f.Call("btnExport_Click");
            Assert.Equal("请先保存或查看一张收据再导出。", a.Messages.Single());
        }
        Save(f);
        // The file dialog still takes the path while every other modal box is answered Cancel.
        using (new Answer(file, DialogResult.Cancel))
            f.Call("btnExport_Click");
        using (var fs = File.OpenRead(file))
        {
            var sheet = new HSSFWorkbook(fs).GetSheetAt(0);
            // Cells are zero-based: row 1 column 1 holds the number, row 4 column 0 the first
            // goods, row 5 column 4 the second line's 15 and row 6 column 1 the 35 total.
            Assert.Equal("SK" + Today + "001", sheet.GetRow(1).GetCell(1).StringCellValue);
            Assert.Equal("小明", sheet.GetRow(2).GetCell(1).StringCellValue);
            Assert.Equal("学费", sheet.GetRow(4).GetCell(0).StringCellValue);
            Assert.Equal(15, sheet.GetRow(5).GetCell(4).NumericCellValue);
            Assert.Equal(35, sheet.GetRow(6).GetCell(1).NumericCellValue);
        }
    }
}
