/*
 * Runs the main window of a record editor. The left panel edits one MyPrintRecord: header labels
 * and values, five fixed detail rows, and footer texts. The grid lists saved records from
 * DTPrintRecord. BindRecord fills the controls from a record, and ConvertReceiptModel reads them
 * back into a new model, which CheckInputError validates before it is printed or saved through
 * SaveRecord. The field currentRecord links the two directions: while it is set, a save reuses its
 * Id, and when it is null a new GUID is assigned. The lookup lists are loaded by the Bind methods
 * before any record is bound, because BindRecord maps stored names back to combo Ids through them.
 */
using Common;
using DataAgent;
using Entity;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.IO;

namespace Client
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Record currently loaded for editing; null means the form holds a new entry, so
        /// ConvertReceiptModel assigns a new GUID instead of reusing an Id.
        /// </summary>
        private MyPrintRecord currentRecord;

        /// <summary>
        /// Static handle to the open window, set in frmMain_Load, so code elsewhere can reach the
        /// form without being passed it.
        /// </summary>
        public static frmMain Instance;
        private MyLastSetting last;
        /// <summary>
        /// Filter of the last BindHistory call; timer1_Tick reruns it, so the grid refreshes with
        /// the query that was last shown.
        /// </summary>
        private MyPrintRecordFilter filterOfOrder;

        /// <summary>
        /// Cached lookup list; BindRecord searches it by name to turn a stored kinder name back
        /// into the Id the combo selects, and cmbKinder_SelectedIndexChanged reads each entry's
        /// ClassId from it.
        /// </summary>
        private List<MyKinder> listKinder;
        /// <summary>
        /// Cached like listKinder, so BindRecord can map a stored class name to its Id.
        /// </summary>
        private List<MyClass> listClass;
        /// <summary>
        /// Goods list that BindGoods hands to each detail row in groupInput.
        /// </summary>
        private List<MyGoods> listGoods;

        private System.ComponentModel.IContainer components;
        private GroupBox groupInput;
        private Button btnHelp;
        private Button btnSetting;
        private Button btnNew;
        private Button btnPrintPreview;
        private Button btnSave;
        private GroupBox groupBox5;
        private Button btnSearch;
        private Button btnDatabase;
        private Button btnExport;
        private TextBox txtRightText;
        private CheckBox ckbShowTime;
        private ComboBox cmbKinder;
        private TextBox txtKinderLabel;
        private TextBox txtNo;
        private TextBox txtNoLabel;
        private DateTimePicker dtpDateTime;
        private TextBox txtDateTimeLabel;
        private TextBox txtBottomText;
        private TextBox txtAmount;
        private ComboBox cmbPeople2;
        private TextBox txtPeople2Label;
        private ComboBox cmbPeople1;
        private TextBox txtPeople1Label;
        private TextBox txtUnitLabel;
        private TextBox txtAmountHans;
        private TextBox txtAmountHansLabel;
        private TextBox txtColRemarkLabel;
        private TextBox txtColAmountLabel;
        private TextBox txtColPriceLabel;
        private TextBox txtColNameLabel;
        private TextBox txtCompany;
        private ComboBox cmbTimeRange;
        private Label label1;
        private DataGridView dataGridView1;
        private ComboBox cmbPayType;
        private TextBox txtPayTypeLabel;
        private ContextMenuStrip cmsHelp;
        private ToolStripMenuItem tsmi帮助;
        private ToolStripMenuItem tsmi注册;
        private ToolStripMenuItem tsmi关于;
        private ToolStripMenuItem tsmi检测更新;
        private ContextMenuStrip cmsSetting;
        private ToolStripMenuItem btnPayTypeSetting;
        private ToolStripMenuItem tsmi用户设置;
        private ToolStripMenuItem tsmi修改密码;
        private ToolStripMenuItem btnGoodsSetting;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripSeparator toolStripSeparator2;
        private TextBox txtTitle;
        private ToolStripMenuItem btnSystemSetting;
        private ContextMenuStrip cmsRecord;
        private ToolStripMenuItem tsmi以此新建;
        private ToolStripMenuItem tsmi删除;
        private Panel panelRecordContent;
        private ContextMenuStrip cmsDatabase;
        private ToolStripMenuItem tsmi备份数据库;
        private ToolStripMenuItem tsmi还原数据库;
        private ToolStripMenuItem tsmi自动备份设置;
        private ToolStripMenuItem tsmi初始化数据库;
        private Button btnDisabled;
        private ToolStripMenuItem tsmi作废;
        private System.Windows.Forms.Timer timer1;
        private Button btnPrint;
        private CheckBox ckbClickShowDetail;
        private ToolStripMenuItem tsmi查看明细;
        private Button btnNewFromThis;
        private ToolStripMenuItem btnKinderSetting;
        private FlowLayoutPanel flowLayoutPanel1;
        private TextBox txtColCountLabel;
        private TextBox txtClassLabel;
        private ToolStripMenuItem btnPeopleSetting;
        private Button btnChart;
        private ToolStripMenuItem btnClassSetting;
        private ComboBox cmbClass;
        private Label labGuestbook;
        private PictureBox picJianJie;
        private Button btnSaveLastSetting;
        private ToolStripMenuItem tsmi单号设置;
        private Button btnEmpty;
        private ToolStripSeparator toolStripSeparator3;
        /// <summary>
        /// The five fixed detail rows; their order fixes the IndexNo values 0 to 4 set in
        /// GetDetails and the Details[0] to Details[4] slots filled in BindRecord.
        /// </summary>
        private ucRecordDetail2 ucRecordDetail21;
        private ucRecordDetail2 ucRecordDetail22;
        private ucRecordDetail2 ucRecordDetail23;
        private ucRecordDetail2 ucRecordDetail24;
        private ucRecordDetail2 ucRecordDetail25;
        /// <summary>
        /// BindHistory writes cells by index, so the order of these columns is the order of cell
        /// indexes 0 to 8; the last two columns are not written by that method.
        /// </summary>
        private DataGridViewTextBoxColumn colNo;
        private DataGridViewTextBoxColumn colDateTime;
        private DataGridViewTextBoxColumn colKinder;
        private DataGridViewTextBoxColumn colClass;
        private DataGridViewTextBoxColumn colAmount;
        private DataGridViewTextBoxColumn colPayType;
        private DataGridViewTextBoxColumn colPeople1;
        private DataGridViewTextBoxColumn colPeople2;
        private DataGridViewTextBoxColumn Column8;
        private DataGridViewTextBoxColumn Column1;
        private DataGridViewTextBoxColumn Column9;

        public frmMain()
        {
            InitializeComponent();
        }

        private void frmMain_Load(object sender, EventArgs e)
        {
            this.Text = $@"{frmHelp.AppName} v{frmHelp.AppVersion}";
            // Set before the binding calls below, so the static handle is already usable by
            // anything they trigger.
            Instance = this;
            currentRecord = null;
            filterOfOrder = new MyPrintRecordFilter();

            labGuestbook.Text = $@"v{frmHelp.AppVersion}  {frmHelp.AppCopyright}";

            if (LicenseHelper.HasRegCode())
            {
                // With a stored registration code, the register item is relabelled with the
                // renewal wording and highlighted red.
                tsmi注册.Text = tsmi注册.Text.Replace("注册", "续费");
                tsmi注册.BackColor = Color.Red;
            }


            groupInput.Width = 355;
            // Vertical layout of the detail rows: li starts at 12 with han 30 and ts 3, so the two
            // steps give 12 + 33 = 45 and then 45 + 40 = 85, and the first row sits at Top 85.
            int li = 12;
            int ts = 3;
            int han = 30;


            li = li + han + ts;

            li = li + han + 10;

            // 表格
            ucRecordDetail21.Left = 6;
            ucRecordDetail21.Top = li;



            // Each later row steps down by han + ts = 33 pixels, giving Tops 118, 151, 184 and 217
            // for rows two to five, all aligned to the first row's Left.
            li = li + han + ts;
            // 1
            ucRecordDetail22.Left = ucRecordDetail21.Left;
            ucRecordDetail22.Top = li;

            li = li + han + ts;
            // 2
            ucRecordDetail23.Left = ucRecordDetail21.Left;
            ucRecordDetail23.Top = li;

            li = li + han + ts;
            // 3
            ucRecordDetail24.Left = ucRecordDetail21.Left;
            ucRecordDetail24.Top = li;

            li = li + han + ts;
            // 4
            ucRecordDetail25.Left = ucRecordDetail21.Left;
            ucRecordDetail25.Top = li;



            // The lists must be bound before BindRecord at the end, because it resolves names
            // against listKinder and listClass.
            this.BindKinder();
            this.BindClass();
            this.BindGoods();
            this.BindPeople();
            this.BindPayType();

            // The Bind methods already select index 0, so these lines re-select the blank first
            // entry; the guards only skip empty combos.
            if (this.cmbKinder.Items.Count > 0)
                this.cmbKinder.SelectedIndex = 0;

            if (this.cmbClass.Items.Count > 0)
                this.cmbClass.SelectedIndex = 0;

            if (this.cmbPeople1.Items.Count > 0)
                this.cmbPeople1.SelectedIndex = 0;

            // BindPeople adds a blank entry and then N people, so Count is N + 1 and Count - 2
            // picks the second-to-last entry. With three people, Count is 4 and index 2 selects
            // the second person. With no people, Count is 1 and the index becomes -1, which leaves
            // nothing selected.
            if (this.cmbPeople2.Items.Count > 0)
                this.cmbPeople2.SelectedIndex = this.cmbPeople2.Items.Count - 2;

            // Starts the editor with an empty record and a fresh number from GetNextNo.
            BindRecord(null);
        }

        /// <summary>
        /// 快捷键设置
        /// </summary>
        private void FrmMain_KeyDown(object sender, KeyEventArgs e)
        {

        }
        /// <summary>
        /// Writes a newly created MyLastSetting in which only Font is filled in from the window
        /// font.
        /// </summary>
        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            //保存上次的信息
            var last = new MyLastSetting();
            last.Font = this.Font.ToXmlString();

            Lasts.Instance.Save(last);
        }

        /// <summary>
        /// Ends the whole application when the main window closes, including any other open forms.
        /// </summary>
        private void frmMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            Application.Exit();
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // Reruns the stored filter on each tick, so records saved by other code show up
            // without a manual search.
            BindHistory(filterOfOrder);
        }

        private void dataGridView1_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            // A right click opens the record menu only when at least one row is selected.
            if (e.Button == MouseButtons.Right)
            {
                if (dataGridView1.SelectedRows.Count > 0)
                    cmsRecord.Show(MousePosition.X, MousePosition.Y);
            }
        }

        private void DataGridView1_SelectionChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 点击行查看记录明细
        /// </summary>
        private void DataGridView1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Loads the first selected row's record into the editor. The row Tag holds the
            // MyPrintRecord set by BindHistory, and BindRecord makes it currentRecord, so the next
            // save updates it.
            if (e.Button == MouseButtons.Left)
            {
                if (dataGridView1.SelectedRows.Count > 0)
                    BindRecord((MyPrintRecord)dataGridView1.SelectedRows[0].Tag);
            }
        }

        private void btnNew_Click(object sender, EventArgs e)
        {
            BindRecord(null);
        }

        private void btnPrintPreview_Click(object sender, EventArgs e)
        {
            PrintPreview();
        }


        private void btnPrint_Click(object sender, EventArgs e)
        {
            PrintPreview(true);
        }
        private void btnEmpty_Click(object sender, EventArgs e)
        {
            PrintPreview(false, true);
        }
        /// <summary>
        /// Builds the model from the form and passes it to MyPrintHelper; autoPrint passes straight
        /// through, and isEmpty produces a blank template that skips the input checks.
        /// </summary>
        private void PrintPreview(bool autoPrint = false, bool isEmpty = false)
        {
            MyPrintRecord _newOrder = ConvertReceiptModel(isEmpty, out var error);
            // The model is built even when validation fails, so the error must be checked before
            // anything uses the model.
            if (error != null)
            {
                MyAlert.Warring(error);
                return;
            }

            MyPrintHelper mph = new MyPrintHelper();
            mph.PrintPreview(_newOrder, autoPrint);
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // A normal model is built here, so every CheckInputError rule applies before saving.
            var _newOrder = ConvertReceiptModel(false, out var error);
            if (error != null)
            {
                MyAlert.Warring(error);
                return;
            }

            // SaveRecord returns the number from the database helper through realNo. BindRecord
            // then reloads the saved model and makes it currentRecord, so a later save keeps the
            // same Id.
            if (SaveRecord(_newOrder, true, out var realNo))
            {
                txtNo.Text = realNo;
                BindRecord(_newOrder);
            }
        }

        private void btnSetting_Click(object sender, EventArgs e)
        {
            cmsSetting.Show(btnSetting, 0, btnSetting.Height);
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            //下拉菜单
            cmsHelp.Show(btnHelp, 0, btnHelp.Height);
        }

        private void btnOnlineHelp_Click(object sender, EventArgs e)
        {
            //在线帮助
            frmCommon common = new frmCommon(MyHelpKey.wen_ti);
            common.Text = "常见问题";
            common.ShowDialog();
        }

        private void btnReg_Click(object sender, EventArgs e)
        {
            //软件试用/授权
            frmLicense reg = new frmLicense();
            reg.ShowDialog();
            // The register item is hidden only after the license dialog reports success.
            if (reg.Success)
            {
                tsmi注册.Visible = false;
            }
        }

        private void btnAbout_Click(object sender, EventArgs e)
        {
            //关于
            frmAbout f = new frmAbout();
            f.ShowDialog();
        }

        private void btnUpdate_Click(object sender, EventArgs e)
        {
            UpdateHelper.Update();
        }

        private void btnPeopleSetting_Click(object sender, EventArgs e)
        {
            frmPeopleSetting f = new frmPeopleSetting();
            f.ShowDialog();
            // Each settings dialog reports whether it changed data, and only then is the matching
            // list reloaded, which also resets that combo to its blank first entry.
            if (f.IsModify)
            {
                BindPeople();
            }
        }

        private void btnPayTypeSetting_Click(object sender, EventArgs e)
        {
            frmPayTypeSetting frm = new frmPayTypeSetting();
            frm.ShowDialog();
            if (frm.IsModified)
            {
                BindPayType();
            }
        }

        private void btnGoodsSetting_Click(object sender, EventArgs e)
        {
            frmGoodsSetting f = new frmGoodsSetting();
            f.ShowDialog();
            if (f.IsChange)
            {
                BindGoods();
            }
        }

        private void btnSystemSetting_Click(object sender, EventArgs e)
        {
            frmSystemSetting f = new frmSystemSetting();
            f.ShowDialog();
        }

        private void tsmi用户设置_Click(object sender, EventArgs e)
        {
            frmUserSetting f = new frmUserSetting();
            f.ShowDialog();
        }

        private void tsmi删除_Click(object sender, EventArgs e)
        {
            // 删除 明细
            if (MyAlert.Confirm($@"确定要删除选中的{dataGridView1.SelectedRows.Count}条记录吗") != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }

            FormHelper.Instance.ShowProcess();

            // Deletes each selected row by the Id of its Tag record and counts the successes; the
            // editor and the grid refresh only when at least one delete succeeded.
            int rs = 0;
            foreach (DataGridViewRow row in dataGridView1.SelectedRows)
            {
                if (DTPrintRecord.Instance.Delete(((MyPrintRecord)row.Tag).Id))
                    rs++;
            }

            FormHelper.Instance.CloseProcess();

            if (rs > 0)
            {
                MyAlert.Information($@"已删除{rs}个记录");
                // Clearing currentRecord keeps a later save from reusing the Id of a record that
                // was just deleted.
                currentRecord = null;
                BindRecord(null);
                SearchHistory();
            }
        }

        private void tsmi作废_Click(object sender, EventArgs e)
        {
            if (MyAlert.Confirm($@"确定要作废选中的{dataGridView1.SelectedRows.Count}条记录吗") != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }

            FormHelper.Instance.ShowProcess();

            int rs = 0;
            foreach (DataGridViewRow row in dataGridView1.SelectedRows)
            {
                // Marks the grid's own record object as disabled and saves it through SaveRecord
                // without the success message; the count covers every record for which SaveRecord
                // returned true.
                var md = (MyPrintRecord)row.Tag;
                md.IsDisabled = true;
                if (SaveRecord(md, false, out _))
                {
                    rs++;
                }
            }

            FormHelper.Instance.CloseProcess();

            if (rs > 0)
            {
                MyAlert.Information($@"已有{rs}个记录作废");
                BindRecord(null);
                // Reloading the history redraws the disabled records in gray.
                SearchHistory();
            }
        }


        private void tsmi查看明细_Click(object sender, EventArgs e)
        {
            // 查看明细
            if (dataGridView1.CurrentRow == null)
                return;
            // Selects the current row, then reuses the double-click handler with left-button
            // arguments built here; that handler ignores sender, so null is passed.
            dataGridView1.Rows[dataGridView1.CurrentRow.Index].Selected = true;

            DataGridView1_MouseDoubleClick(null, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
        }

        private void tsmi以此新建_Click(object sender, EventArgs e)
        {
            // Copies the loaded record's values into the form as a new entry: BindRecord clears
            // currentRecord and draws a fresh number. With no record loaded, this acts like New.
            BindRecord(currentRecord, true);
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            SearchHistory();
        }

        /// <summary>
        /// 新建
        /// </summary>
        private void btnNewFromThis_Click(object sender, EventArgs e)
        {
            BindRecord(currentRecord, true);
        }

        private void btnDisabled_Click(object sender, EventArgs e)
        {
            //弹出作废菜单
            this.cmsRecord.Show(MousePosition.X, MousePosition.Y);
        }

        private void btnDatabase_Click(object sender, EventArgs e)
        {
            //弹出菜单
            this.cmsDatabase.Show(btnDatabase, 0, btnDatabase.Height);
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            // Exports currentRecord, which is the last record loaded or saved, not the unsaved
            // edits in the form. Opening the file is offered only after a successful export, and
            // an exception from launching it is shown as a warning.
            if (ExcelHelper.Export(this.currentRecord))
            {
                if (MyAlert.Confirm("保存成功，是否打开该文件？") == DialogResult.OK)
                {
                    try
                    {
                        System.Diagnostics.Process.Start(ExcelHelper.GetSavePath());
                    }
                    catch (Exception ex)
                    {
                        MyAlert.Warring(ex.Message);
                    }
                }
            }
        }

        private void tsmi备份数据库_Click(object sender, EventArgs e)
        {
            // The folder is created first so that the dialog's InitialDirectory points to an
            // existing path.
            if (Directory.Exists(MyGlobal.BackupDir) == false)
            {
                Directory.CreateDirectory(MyGlobal.BackupDir);
            }

            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = "数据库备份文件(*.bak)|*.bak";
            dlg.FileName = MyGlobal.DATABASE_BACKUP;
            dlg.InitialDirectory = MyGlobal.BackupDir;
            if (dlg.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            // The progress window brackets only the backup call; the success message follows once
            // Backup returns.
            FormHelper.Instance.ShowProcess();
            DataBaseHelper helper = new DataBaseHelper();
            helper.Backup(dlg.FileName);

            FormHelper.Instance.CloseProcess();

            MyAlert.Information("备份成功！");
        }

        private void tsmi还原数据库_Click(object sender, EventArgs e)
        {
            if (Directory.Exists(MyGlobal.BackupDir) == false)
            {
                Directory.CreateDirectory(MyGlobal.BackupDir);
            }

            // 数据库还原
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "数据库备份文件(*.bak)|*.bak";
            dlg.FileName = MyGlobal.DATABASE_BACKUP;
            dlg.InitialDirectory = MyGlobal.BackupDir;
            if (dlg.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            // Restore uses the same folder setup and progress bracket as backup.
            FormHelper.Instance.ShowProcess();
            DataBaseHelper helper = new DataBaseHelper();
            helper.Restore(dlg.FileName);

            FormHelper.Instance.CloseProcess();

            MyAlert.Information("数据库已经恢复！");
        }

        private void tsmi自动备份设置_Click(object sender, EventArgs e)
        {
            // Makes sure the backup folder exists before the auto-backup settings open.
            if (Directory.Exists(MyGlobal.BackupDir) == false)
            {
                Directory.CreateDirectory(MyGlobal.BackupDir);
            }

            AutoBackupHelper.Instance.ShowSetting();
        }

        private void tsmi初始化数据库_Click(object sender, EventArgs e)
        {
            //初始化
            if (MyAlert.Confirm($"这个操作将清除本机数据库里的所有数据，不可恢复。应在使用该功能前做好备份。{Environment.NewLine}你确定要继续操作吗？") != DialogResult.OK)
            {
                return;
            }

            // After confirmation the database is reset. The grid is then rebound with a new empty
            // filter, which also replaces the filter the timer reruns.
            FormHelper.Instance.ShowProcess();
            DataBaseHelper helper = new DataBaseHelper();
            helper.Initalize();

            FormHelper.Instance.CloseProcess();

            this.BindHistory(new MyPrintRecordFilter());

            MyAlert.Information("已初始化！");
        }

        private void tsmi修改密码_Click(object sender, EventArgs e)
        {
            frmChangePassword f = new frmChangePassword();
            f.ShowDialog();
        }

        private void tsmi单号设置_Click(object sender, EventArgs e)
        {
            frmNoSetting frm = new frmNoSetting();
            frm.ShowDialog();
        }

        #region 方法
        private void RefreshTotalAmount()
        {
            // Each detail row first recomputes its own row total, and the form total is their sum.
            // For rows of 10.5 and 4 the box shows 14.5; a zero sum leaves the box blank instead
            // of showing 0.
            var total = 0m;


            ucRecordDetail21.UpdateTotalAmount(false);
            ucRecordDetail22.UpdateTotalAmount(false);
            ucRecordDetail23.UpdateTotalAmount(false);
            ucRecordDetail24.UpdateTotalAmount(false);
            ucRecordDetail25.UpdateTotalAmount(false);

            total = ucRecordDetail21.m.RowTotal + ucRecordDetail22.m.RowTotal + ucRecordDetail23.m.RowTotal + ucRecordDetail24.m.RowTotal + ucRecordDetail25.m.RowTotal;
            if (total == 0)
                txtAmount.Text = "";
            else
                txtAmount.Text = total.ToString();
        }

        /// <summary>
        /// Collects only rows that pass IsValidDetail. IndexNo records the row's slot, not its list
        /// position, so if only rows one and three are valid the list holds two entries with
        /// IndexNo 0 and 2.
        /// </summary>
        private List<MyPrintRecordDetail> GetDetails()
        {
            //只取有效的明细
            var list = new List<MyPrintRecordDetail>();


            if (ucRecordDetail21.IsValidDetail())
            {
                ucRecordDetail21.m.IndexNo = 0;
                list.Add(ucRecordDetail21.m);
            }
            if (ucRecordDetail22.IsValidDetail())
            {
                ucRecordDetail22.m.IndexNo = 1;
                list.Add(ucRecordDetail22.m);
            }
            if (ucRecordDetail23.IsValidDetail())
            {
                ucRecordDetail23.m.IndexNo = 2;
                list.Add(ucRecordDetail23.m);
            }
            if (ucRecordDetail24.IsValidDetail())
            {
                ucRecordDetail24.m.IndexNo = 3;
                list.Add(ucRecordDetail24.m);
            }
            if (ucRecordDetail25.IsValidDetail())
            {
                ucRecordDetail25.m.IndexNo = 4;
                list.Add(ucRecordDetail25.m);
            }

            return list;
        }

        private MyPrintRecord ConvertReceiptModel(bool isEmpty, out string error)
        {
            var model = new MyPrintRecord();
            // Reusing the loaded record's Id makes a save update that record; without a loaded
            // record, a new GUID makes the save create one.
            if (currentRecord != null)
            {
                model.Id = currentRecord.Id;
            }
            else
            {
                model.Id = Guid.NewGuid().ToString();
            }

            model.No = this.txtNo.Text;

            model.NoLabel = this.txtNoLabel.Text;
            model.Title = txtTitle.Text;

            model.IsShowTime = this.ckbShowTime.Checked;
            model.DateTimeLabel = txtDateTimeLabel.Text;
            model.DateTime = this.dtpDateTime.Value;

            model.KinderLabel = this.txtKinderLabel.Text;
            model.Kinder = cmbKinder.Txt();
            model.ClassLabel = this.txtClassLabel.Text;
            model.Class = cmbClass.Txt();

            model.PayTypeLabel = this.txtPayTypeLabel.Text;
            model.PayType = cmbPayType.Txt();

            // The total is read from the text box, not recomputed from the detail rows.
            model.Amount = this.txtAmount.Text.ToDecimal(0);

            model.People1Label = txtPeople1Label.Text;
            model.People1 = cmbPeople1.Txt();
            model.People2Label = txtPeople2Label.Text;
            model.People2 = cmbPeople2.Txt();

            //表格列头
            model.ColNameLabel = this.txtColNameLabel.Text;
            model.ColPriceLabel = this.txtColPriceLabel.Text;
            model.ColCountLabel = this.txtColCountLabel.Text;
            model.ColUnitLabel = this.txtUnitLabel.Text;
            model.ColAmountLabel = this.txtColAmountLabel.Text;
            model.ColRemarkLabel = this.txtColRemarkLabel.Text;

            model.AmountHansLabel = this.txtAmountHansLabel.Text;
            model.AmountHans = this.txtAmountHans.Text;

            model.RightText = this.txtRightText.Text;
            model.BottomText = this.txtBottomText.Text;
            model.CompanyText = this.txtCompany.Text;

            model.Details = this.GetDetails();

            //only for print
            if (isEmpty)
            {
                // For an empty print, the amount, the amount text and both people are cleared and
                // the date is set to a fixed value. Five rows with zero price and zero count are
                // then appended after any valid rows already read.
                model.Amount = 0;
                model.DateTime = new DateTime(1982, 1, 1);
                model.AmountHans = "";
                model.People1 = "";
                model.People2 = "";

                var blank1 = new MyPrintRecordDetail();
                blank1.Price = 0;
                blank1.Count = 0;

                var blank2 = new MyPrintRecordDetail();
                blank2.Price = 0;
                blank2.Count = 0;

                var blank3 = new MyPrintRecordDetail();
                blank3.Price = 0;
                blank3.Count = 0;

                var blank4 = new MyPrintRecordDetail();
                blank4.Price = 0;
                blank4.Count = 0;

                var blank5 = new MyPrintRecordDetail();
                blank5.Price = 0;
                blank5.Count = 0;

                model.Details.AddRange(new[] { blank1, blank2, blank3, blank4, blank5 });
            }

            // Validation runs last and only fills error; the model is returned either way.
            error = CheckInputError(isEmpty);

            return model;
        }

        private string CheckInputError(bool isEmpty)
        {
            // An empty template has nothing to validate.
            if (isEmpty)
            {
                return null;
            }

            // Checks run in order and only the first failure is returned; each message uses the
            // label text currently on the form.
            if (string.IsNullOrEmpty(this.txtNo.Text))
            {
                return $"请输入{this.txtNoLabel.Text}。";
            }

            // A kinder or class is required only when its label box is not empty, so clearing a
            // label makes that field optional.
            if (this.txtKinderLabel.Text.IsNull() == false && cmbKinder.SelectedValue == null)
            {
                return $"请选择{this.txtKinderLabel.Text}。";
            }

            if (this.txtClassLabel.Text.IsNull() == false && cmbClass.SelectedValue == null)
            {
                return $"请选择{this.txtClassLabel.Text}。";
            }

            // The same label rule applies to the two people fields, but here it is checked on the
            // combo text rather than on SelectedValue.
            if (cmbPeople1.Txt().IsNull() && this.txtPeople1Label.Text.IsNull() == false)
            {
                return $"请选择{this.txtPeople1Label.Text}。";
            }
            if (cmbPeople2.Txt().IsNull() && this.txtPeople2Label.Text.IsNull() == false)
            {
                return $"请选择{this.txtPeople2Label.Text}。";
            }

            return null;
        }
        #endregion


        #region 事件

        /// <summary>
        /// Being public and static, this can be called without the form instance. The database
        /// helper does the write and returns the number through realNo. This method returns true
        /// whenever the helper call returns without throwing, and afterwards records the person and
        /// goods names for later picking.
        /// </summary>
        public static bool SaveRecord(MyPrintRecord record, bool showSuccessTip, out string realNo)
        {
            DataBaseHelper helper = new DataBaseHelper();

            helper.SaveRecord(record, out realNo);

            //更新对话框
            if (showSuccessTip)
            {
                MyAlert.Information("保存完成。 ");
            }
            AutoSaveInfo(record);

            return true;
        }

        /// <summary>
        /// Adds names used in a saved record to the people and goods lists so they can be picked
        /// later. Names in the fixed exclusion lists are skipped. Each Id comes from To32MD5 of the
        /// name, so saving the same name again targets the same Id.
        /// </summary>
        private static void AutoSaveInfo(MyPrintRecord record)
        {
            if (record.People1.HasValue() && record.People1.IsInList("张三,李四,王五") == false)
            {
                var id = record.People1.To32MD5();
                var m = new MyPeople() { Id = id, Name = record.People1 };
                DTPeople.Instance.Save(m);
            }

            // The outer check skips the loop only when every detail name is in the exclusion list;
            // inside the loop, empty and excluded names are still skipped one by one.
            if (record.Details.Exists(x => x.Name.IsInList("小米,大米,啤酒,游戏机,魔兽世界") == false))
            {
                foreach (var detail in record.Details)
                {
                    if (detail.Name.HasValue() == false || detail.Name.IsInList("小米,大米,啤酒,游戏机,魔兽世界"))
                        continue;

                    var id = detail.Name.To32MD5();
                    // Price, amount and unit are stored with each goods entry, so the latest save
                    // of a name sets the values offered for it next time.
                    var dg = new MyGoods() { Id = id, Amount = detail.Amount, Name = detail.Name, Price = detail.Price, Unit = detail.Unit };
                    DTGoods.Instance.Save(dg);
                }
            }
        }

        /// <summary>
        /// 读取记录
        /// </summary>
        private void SearchHistory()
        {
            this.BindHistory(new MyPrintRecordFilter());
        }

        /// <summary>
        /// 查询历史订单
        /// </summary>
        private void BindHistory(MyPrintRecordFilter filter)
        {
            // Stored before querying, so timer1_Tick repeats this same filter.
            filterOfOrder = filter;

            var list = DTPrintRecord.Instance.GetList(filter);

            // Rows are cleared first, so an empty result leaves an empty grid.
            dataGridView1.Rows.Clear();

            if (list.Count == 0)
            {
                return;
            }

            foreach (var m in list)
            {
                int rowIndex = dataGridView1.Rows.Add(1);
                var nc = dataGridView1.Rows[rowIndex].Cells;
                nc[0].Value = m.No;
                // Dates are shown to the minute.
                nc[1].Value = m.DateTime.ToString("yyyy-MM-dd HH:mm");
                nc[2].Value = m.Kinder;
                nc[3].Value = m.Class;
                nc[4].Value = m.Amount;
                nc[5].Value = m.PayType;
                nc[6].Value = m.People1;
                nc[7].Value = m.People2;
                nc[8].Value = m.RightText;


                // The Tag carries the full record, which the double-click, delete and disable
                // handlers read back.
                dataGridView1.Rows[rowIndex].Tag = m;

                // IsDisabled is nullable; only an explicit true grays the row.
                if (m.IsDisabled.HasValue && m.IsDisabled.Value)
                {
                    dataGridView1.Rows[rowIndex].DefaultCellStyle.ForeColor = Color.Gray;
                }

            }
        }


        private void BindRecord(MyPrintRecord record, bool isCopyToNew = false)
        {
            // Copying to a new entry clears currentRecord, so ConvertReceiptModel later assigns a
            // new Id rather than overwriting the source record.
            currentRecord = isCopyToNew ? null : record;
            // A null record becomes an empty model with the next number; an existing record keeps
            // its number unless it is being copied.
            if (record == null)
            {
                record = new MyPrintRecord();
                this.txtNo.Text = GetNextNo();
            }
            else
            {
                this.txtNo.Text = isCopyToNew ? GetNextNo() : record.No;
            }


            // 基本信息
            this.txtNoLabel.Text = record.NoLabel;
            txtTitle.Text = record.Title;


            // A null IsShowTime leaves the check box as it was.
            if (record.IsShowTime != null)
            {
                ckbShowTime.Checked = record.IsShowTime.Value;
            }

            txtDateTimeLabel.Text = record.DateTimeLabel;
            // DateTime.MinValue is the default for a new model, so new entries start at the
            // current time.
            dtpDateTime.Value = record.DateTime == DateTime.MinValue ? DateTime.Now : record.DateTime;

            txtKinderLabel.Text = record.KinderLabel;
            // Stored records hold the kinder and class by name. Matching the name in the cached
            // list yields the Id the combo selects; a name no longer in the list passes null.
            var kinder = listKinder.FirstOrDefault(x => x.Name == record.Kinder);
            cmbKinder.Txt(kinder?.Id);

            txtClassLabel.Text = record.ClassLabel;
            var _class = listClass.FirstOrDefault(x => x.Name == record.Class);
            cmbClass.Txt(_class?.Id);

            this.txtAmount.Text = record.Amount.ToString();

            txtPeople1Label.Text = record.People1Label;
            cmbPeople1.Txt(record.People1);
            txtPeople2Label.Text = record.People2Label;
            cmbPeople2.Txt(record.People2);

            this.txtPayTypeLabel.Text = record.PayTypeLabel;
            this.cmbPayType.Txt(record.PayType);

            //表格
            this.txtColNameLabel.Text = record.ColNameLabel;
            this.txtColPriceLabel.Text = record.ColPriceLabel;
            this.txtColCountLabel.Text = record.ColCountLabel;
            this.txtUnitLabel.Text = record.ColUnitLabel;
            this.txtColAmountLabel.Text = record.ColAmountLabel;
            this.txtColRemarkLabel.Text = record.ColRemarkLabel;

            this.txtAmountHansLabel.Text = record.AmountHansLabel;
            this.txtAmountHans.Text = record.AmountHans;

            this.txtRightText.Text = record.RightText;
            this.txtBottomText.Text = record.BottomText;
            this.txtCompany.Text = record.CompanyText;




            // 明细
            panelRecordContent.SuspendDrawing();
            //Dispose已经添加的RecordDetail
            panelRecordContent.DisposeAllChildControlAs<ucRecordDetail2>();
            // Drawing is suspended while the panel's added detail controls are disposed. After it
            // resumes, the fixed rows in groupInput are reset to empty details before the record's
            // rows are bound.
            panelRecordContent.ResumeDrawing();
            foreach (var uc in groupInput.Controls.OfType<ucRecordDetail2>())
                uc.BindData(new MyPrintRecordDetail());
            // Details fill the five fixed rows in order; a sixth or later detail is not shown.
            if (record.Details?.Count > 0)
            {
                if (record.Details.Count >= 1)
                {
                    ucRecordDetail21.BindData(record.Details[0]);
                }

                if (record.Details.Count >= 2)
                {

                    ucRecordDetail22.BindData(record.Details[1]);
                }
                if (record.Details.Count >= 3)
                {
                    ucRecordDetail23.BindData(record.Details[2]);
                }
                if (record.Details.Count >= 4)
                {
                    ucRecordDetail24.BindData(record.Details[3]);
                }
                if (record.Details.Count >= 5)
                {
                    ucRecordDetail25.BindData(record.Details[4]);
                }
                
            }
            else
            {
                // With no details, CreateNew adds detail controls to the panel whose earlier
                // children were just disposed.
                ucRecordDetail2.CreateNew(panelRecordContent, 3, 200);
            }
        }

        /// <summary>
        /// The next record number comes from NoHelperRecod; it is used for new entries and for
        /// copies.
        /// </summary>
        public static string GetNextNo()
        {
            return NoHelperRecod.Instance.CreateNo();
        }

        /// <summary>
        /// Reloads kinders, filtered by classId when one is given, and inserts an empty MyKinder at
        /// index 0; the selection handlers treat index 0 as no choice.
        /// </summary>
        public void BindKinder(string classId = null)
        {
            listKinder = DTKinder.Instance.GetList(classId);

            this.cmbKinder.Fill(listKinder);
            this.cmbKinder.Insert(0, new MyKinder());
            this.cmbKinder.SelectedIndex = 0;
        }

        public void BindClass()
        {
            listClass = DTClass.Instance.GetList();

            this.cmbClass.Fill(listClass);
            this.cmbClass.Insert(0, new MyClass());
            this.cmbClass.SelectedIndex = 0;
        }

        /// <summary>
        /// Hands one freshly loaded goods list to each detail row that sits directly in groupInput.
        /// </summary>
        public void BindGoods()
        {
            listGoods = DTGoods.Instance.GetList();
            foreach (var uc in groupInput.Controls.OfType<ucRecordDetail2>())
                uc.BindGoods(listGoods);
        }

        public void BindPayType()
        {
            this.cmbPayType.Fill(DTPayType.Instance.Get());
            this.cmbPayType.Insert(0, new MyPayType());
            this.cmbPayType.SelectedIndex = 0;
        }

        /// <summary>
        /// Both people combos get the same list with a blank entry first, and both are reset to
        /// that blank.
        /// </summary>
        public void BindPeople()
        {
            var list2 = DTPeople.Instance.Get();

            this.cmbPeople1.Items.Clear();
            this.cmbPeople1.Items.Add(new MyPeople());
            foreach (var m in list2)
            {
                cmbPeople1.Items.Add(m);
            }

            cmbPeople1.SelectedIndex = 0;

            this.cmbPeople2.Items.Clear();
            this.cmbPeople2.Items.Add(new MyPeople());
            foreach (var m in list2)
            {
                cmbPeople2.Items.Add(m);
            }

            cmbPeople2.SelectedIndex = 0;
        }

        private void btnKinderSetting_Click(object sender, EventArgs e)
        {
            // The settings dialog receives the current class value; after a change, the kinder
            // list is reloaded without a class filter.
            frmKinderSetting f = new frmKinderSetting(cmbClass.Txt());
            f.ShowDialog();
            if (f.IsModify)
            {
                BindKinder();
            }
        }
        /// <summary>
        /// After a change the class list is rebound, and the class combo returns to its blank
        /// entry.
        /// </summary>
        private void btnClassSetting_Click(object sender, EventArgs e)
        {
            frmClassSetting f = new frmClassSetting();
            f.ShowDialog();
            if (f.IsModify)
            {
                BindClass();
                if (this.cmbClass.Items.Count > 0)
                {
                    this.cmbClass.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Picking a real class narrows the kinder list to that class, and BindKinder also resets
        /// the kinder to blank. Picking the blank entry keeps the current list.
        /// </summary>
        private void cmbClass_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.cmbClass.SelectedIndex > 0)
            {
                BindKinder(cmbClass.Txt());
            }
        }

        /// <summary>
        /// Picking a kinder moves the class combo to that kinder's class. If this changes the class
        /// combo's selected index, cmbClass_SelectedIndexChanged rebinds the kinder list for that
        /// class, which resets the kinder to blank.
        /// </summary>
        private void cmbKinder_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.cmbKinder.SelectedIndex > 0)
            {
                //获取班级
                foreach (var m in listKinder)
                {
                    if (m.Id == cmbKinder.Txt())
                    {
                        if (m.ClassId.HasValue())
                        {
                            cmbClass.Txt(m.ClassId);
                        }
                        // The search stops at the first matching Id; a kinder without a ClassId
                        // leaves the class as it is.
                        break;
                    }
                }
            }
        }
        private void btnChart_Click(object sender, EventArgs e)
        {
            frmChart f = new frmChart();
            f.ShowDialog();
            // The history is refreshed only when the chart dialog reports a change.
            if (f.UpdatedBarCode)
            {
                this.SearchHistory();
            }
        }



        private void label2_Click(object sender, EventArgs e)
        {

        }

        private void picJianJie_Click(object sender, EventArgs e)
        {
            var f = new frmCommon(MyHelpKey.jian_jie);
            f.Text = "简介";
            f.ShowDialog();
        }

        /// <summary>
        /// After the style dialog closes, every lookup list is rebound, the default selections
        /// repeat those of frmMain_Load, and the history grid is reloaded; the record in the editor
        /// is not rebound.
        /// </summary>
        private void picTongYong_Click(object sender, EventArgs e)
        {
            var f = new frmTongYongYangShi();

            f.IsLoad = true;

            f.ShowDialog();

            this.BindKinder();
            this.BindClass();
            this.BindGoods();
            this.BindPeople();
            this.BindPayType();

            if (this.cmbKinder.Items.Count > 0)
                this.cmbKinder.SelectedIndex = 0;

            if (this.cmbClass.Items.Count > 0)
                this.cmbClass.SelectedIndex = 0;

            if (this.cmbPeople1.Items.Count > 0)
                this.cmbPeople1.SelectedIndex = 0;

            if (this.cmbPeople2.Items.Count > 0)
                this.cmbPeople2.SelectedIndex = this.cmbPeople2.Items.Count - 2;

            SearchHistory();
        }

        private void btnSaveLastSetting_Click(object sender, EventArgs e)
        {
            // Changes the font in the setting object held in memory by Lasts; this handler does
            // not call Save.
            var last = Lasts.Instance.CurrentSetting;
            last.Last.Font = this.Font.ToXmlString();

            MyAlert.Information("当前设置已保存！");
        }
        #endregion




    }
}
