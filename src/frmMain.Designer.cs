using System;
using System.Drawing;
using System.Windows.Forms;

namespace Client
{
    partial class frmMain
    {
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            T Add<T>(Control parent, T c, int x, int y, int width, string text = null) where T : Control
            {
                c.SetBounds(x, y, width, c.Height);
                if (text != null)
                    c.Text = text;
                parent.Controls.Add(c);
                return c;
            }
            ToolStripMenuItem Item(ContextMenuStrip menu, string text, EventHandler click)
            {
                var item = new ToolStripMenuItem(text, null, click);
                menu.Items.Add(item);
                return item;
            }
            ToolStripSeparator Separator(ContextMenuStrip menu)
            {
                var separator = new ToolStripSeparator();
                menu.Items.Add(separator);
                return separator;
            }
            Button Btn(string text, EventHandler click)
            {
                var button = new Button { Text = text, Width = 80, AutoSize = true };
                button.Click += click;
                flowLayoutPanel1.Controls.Add(button);
                return button;
            }
            TextBox Box(int x, int y, int width) => Add(groupInput, new TextBox(), x, y, width);
            ComboBox Combo(int x, int y, int width, ComboBoxStyle style = ComboBoxStyle.DropDownList) => Add(groupInput, new ComboBox { DropDownStyle = style }, x, y, width);
            ucRecordDetail2 Row()
            {
                var row = new ucRecordDetail2();
                row.AmountChanged += RefreshTotalAmount;
                groupInput.Controls.Add(row);
                return row;
            }

            groupInput = Add(this, new GroupBox { Height = 450 }, 8, 8, 355, "收据内容");
            txtTitle = Box(6, 16, 250);
            ckbShowTime = Add(groupInput, new CheckBox(), 262, 16, 88, "显示时间");
            txtNoLabel = Box(6, 39, 50);
            txtNo = Box(58, 39, 110);
            txtDateTimeLabel = Box(172, 39, 50);
            dtpDateTime = Add(groupInput, new DateTimePicker { Format = DateTimePickerFormat.Short }, 224, 39, 122);
            txtColNameLabel = Box(6, 62, 80);
            txtColPriceLabel = Box(88, 62, 50);
            txtColCountLabel = Box(140, 62, 45);
            txtUnitLabel = Box(187, 62, 40);
            txtColAmountLabel = Box(229, 62, 55);
            txtColRemarkLabel = Box(286, 62, 62);
            ucRecordDetail21 = Row();
            ucRecordDetail22 = Row();
            ucRecordDetail23 = Row();
            ucRecordDetail24 = Row();
            ucRecordDetail25 = Row();
            label1 = Add(groupInput, new Label { AutoSize = true }, 6, 255, 50, "合计");
            txtAmount = Box(58, 252, 110);
            txtAmountHansLabel = Box(172, 252, 60);
            txtAmountHans = Box(234, 252, 112);
            txtClassLabel = Box(6, 280, 50);
            cmbClass = Combo(58, 280, 110);
            txtKinderLabel = Box(172, 280, 60);
            cmbKinder = Combo(234, 280, 112);
            txtPayTypeLabel = Box(6, 308, 50);
            cmbPayType = Combo(58, 308, 110);
            txtPeople1Label = Box(6, 336, 50);
            cmbPeople1 = Combo(58, 336, 110, ComboBoxStyle.DropDown);
            txtPeople2Label = Box(172, 336, 60);
            cmbPeople2 = Combo(234, 336, 112, ComboBoxStyle.DropDown);
            txtRightText = Box(6, 364, 340);
            txtBottomText = Box(6, 392, 340);
            txtCompany = Box(6, 420, 340);
            panelRecordContent = Add(groupInput, new Panel { Visible = false }, 6, 420, 200);
            cmbClass.SelectionChangeCommitted += cmbClass_SelectedIndexChanged;
            cmbKinder.SelectionChangeCommitted += cmbKinder_SelectedIndexChanged;

            flowLayoutPanel1 = Add(this, new FlowLayoutPanel { Height = 66 }, 370, 8, 640);
            btnNew = Btn("新建", btnNew_Click);
            btnNewFromThis = Btn("以此新建", btnNewFromThis_Click);
            btnSave = Btn("保存", btnSave_Click);
            btnPrintPreview = Btn("预览", btnPrintPreview_Click);
            btnPrint = Btn("打印", btnPrint_Click);
            btnEmpty = Btn("空白单据", btnEmpty_Click);
            btnDisabled = Btn("作废", btnDisabled_Click);
            btnExport = Btn("导出", btnExport_Click);
            btnChart = Btn("统计", btnChart_Click);
            btnSearch = Btn("查询", btnSearch_Click);
            btnDatabase = Btn("数据库", btnDatabase_Click);
            btnSetting = Btn("设置", btnSetting_Click);
            btnSaveLastSetting = Btn("保存设置", btnSaveLastSetting_Click);
            btnHelp = Btn("帮助", btnHelp_Click);
            picJianJie = new PictureBox { Size = new Size(24, 24), Image = SystemIcons.Information.ToBitmap(), SizeMode = PictureBoxSizeMode.Zoom, Cursor = Cursors.Hand };
            picJianJie.Click += picJianJie_Click;
            flowLayoutPanel1.Controls.Add(picJianJie);

            groupBox5 = Add(this, new GroupBox { Height = 380 }, 370, 78, 640, "历史记录");
            cmbTimeRange = Add(groupBox5, new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, DataSource = new[] { "全部" } }, 6, 18, 120);
            ckbClickShowDetail = Add(groupBox5, new CheckBox(), 136, 18, 120, "单击查看明细");
            dataGridView1 = Add(groupBox5, new DataGridView { Height = 330, SelectionMode = DataGridViewSelectionMode.FullRowSelect, AllowUserToAddRows = false, ReadOnly = true, RowHeadersVisible = false }, 6, 44, 628);
            DataGridViewTextBoxColumn Col(string header, int width = 58)
            {
                var col = new DataGridViewTextBoxColumn { HeaderText = header, Width = width, Visible = header != "" };
                dataGridView1.Columns.Add(col);
                return col;
            }
            colNo = Col("单号", 110);
            colDateTime = Col("日期", 100);
            colKinder = Col("学生");
            colClass = Col("班级");
            colAmount = Col("金额");
            colPayType = Col("付款方式");
            colPeople1 = Col("收款人");
            colPeople2 = Col("经手人");
            Column8 = Col("备注");
            Column1 = Col("");
            Column9 = Col("");
            dataGridView1.CellMouseDown += dataGridView1_CellMouseDown;
            dataGridView1.SelectionChanged += DataGridView1_SelectionChanged;
            dataGridView1.MouseDoubleClick += DataGridView1_MouseDoubleClick;
            labGuestbook = Add(this, new Label { AutoSize = true }, 8, 466, 300);

            cmsHelp = new ContextMenuStrip(components);
            tsmi帮助 = Item(cmsHelp, "常见问题", btnOnlineHelp_Click);
            tsmi注册 = Item(cmsHelp, "注册", btnReg_Click);
            tsmi关于 = Item(cmsHelp, "关于", btnAbout_Click);
            tsmi检测更新 = Item(cmsHelp, "检测更新", btnUpdate_Click);
            cmsSetting = new ContextMenuStrip(components);
            btnPayTypeSetting = Item(cmsSetting, "付款方式设置", btnPayTypeSetting_Click);
            btnPeopleSetting = Item(cmsSetting, "人员设置", btnPeopleSetting_Click);
            btnGoodsSetting = Item(cmsSetting, "商品设置", btnGoodsSetting_Click);
            btnKinderSetting = Item(cmsSetting, "学生设置", btnKinderSetting_Click);
            btnClassSetting = Item(cmsSetting, "班级设置", btnClassSetting_Click);
            toolStripSeparator1 = Separator(cmsSetting);
            btnSystemSetting = Item(cmsSetting, "系统设置", btnSystemSetting_Click);
            tsmi用户设置 = Item(cmsSetting, "用户设置", tsmi用户设置_Click);
            tsmi修改密码 = Item(cmsSetting, "修改密码", tsmi修改密码_Click);
            toolStripSeparator2 = Separator(cmsSetting);
            tsmi单号设置 = Item(cmsSetting, "单号设置", tsmi单号设置_Click);
            cmsRecord = new ContextMenuStrip(components);
            tsmi查看明细 = Item(cmsRecord, "查看明细", tsmi查看明细_Click);
            tsmi以此新建 = Item(cmsRecord, "以此新建", tsmi以此新建_Click);
            toolStripSeparator3 = Separator(cmsRecord);
            tsmi删除 = Item(cmsRecord, "删除", tsmi删除_Click);
            tsmi作废 = Item(cmsRecord, "作废", tsmi作废_Click);
            cmsDatabase = new ContextMenuStrip(components);
            tsmi备份数据库 = Item(cmsDatabase, "备份数据库", tsmi备份数据库_Click);
            tsmi还原数据库 = Item(cmsDatabase, "还原数据库", tsmi还原数据库_Click);
            tsmi自动备份设置 = Item(cmsDatabase, "自动备份设置", tsmi自动备份设置_Click);
            tsmi初始化数据库 = Item(cmsDatabase, "初始化数据库", tsmi初始化数据库_Click);

            timer1 = new Timer(components) { Enabled = true, Interval = 60000 };
            timer1.Tick += timer1_Tick;
            ClientSize = new Size(1018, 490);
            KeyPreview = true;
            StartPosition = FormStartPosition.CenterScreen;
            Load += frmMain_Load;
            FormClosing += frmMain_FormClosing;
            FormClosed += frmMain_FormClosed;
            KeyDown += FrmMain_KeyDown;
        }
    }
}
