/*
 * Exports one receipt to an .xls workbook. The user picks a path first. The receipt's title,
 * header fields, item table, totals and footer texts are then written as consecutive rows of a
 * single sheet.
 */
using Entity;
using NPOI.HSSF.UserModel;
using System.IO;
using System.Windows.Forms;

namespace Common
{
    public static class ExcelHelper
    {
        /// <summary>
        /// Holds the path from the last confirmed dialog. It is null until a dialog is confirmed
        /// and keeps its value after the export.
        /// </summary>
        private static string savePath;

        public static string GetSavePath() => savePath;

        public static bool Export(MyPrintRecord r)
        {
            // A null record shows a warning and exports nothing.
            if (r == null)
            {
                MyAlert.Warring("请先保存或查看一张收据再导出。");
                return false;
            }

            using (var dlg = new SaveFileDialog { Filter = "Excel文件(*.xls)|*.xls", FileName = r.No + ".xls" })
            {
                if (dlg.ShowDialog() != DialogResult.OK)
                    return false;
                savePath = dlg.FileName;
            }

            var book = new HSSFWorkbook();
            var sheet = book.CreateSheet();
            void Row(params object[] cells)
            {
                // Rows are only ever appended, so PhysicalNumberOfRows is the next free index and
                // each call writes below the previous row.
                var row = sheet.CreateRow(sheet.PhysicalNumberOfRows);
                for (int i = 0; i < cells.Length; i++)
                {
                    // Decimals become numeric cells; any value that is not a string passes a null
                    // string.
                    if (cells[i] is decimal d)
                        row.CreateCell(i).SetCellValue((double)d);
                    else
                        row.CreateCell(i).SetCellValue(cells[i] as string);
                }
            }
            Row(r.Title);
            Row(r.NoLabel, r.No, r.DateTimeLabel, r.DateTime.ToString(r.IsShowTime == true ? "yyyy-MM-dd HH:mm" : "yyyy-MM-dd"));
            Row(r.KinderLabel, r.Kinder, r.ClassLabel, r.Class, r.PayTypeLabel, r.PayType);
            Row(r.ColNameLabel, r.ColPriceLabel, r.ColCountLabel, r.ColUnitLabel, r.ColAmountLabel, r.ColRemarkLabel);
            foreach (var d in r.Details)
                Row(d.Name, d.Price, d.Count, d.Unit, d.Amount, d.Remark);
            Row("合计", r.Amount, r.AmountHansLabel, r.AmountHans);
            Row(r.People1Label, r.People1, r.People2Label, r.People2);
            Row(r.RightText, r.BottomText, r.CompanyText);
            using (var fs = File.Create(savePath))
                book.Write(fs);
            return true;
        }
    }
}
