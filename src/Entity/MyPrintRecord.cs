/*
 * One receipt as it is saved, printed and exported. Each value has a companion label property
 * whose default text is printed beside it. A blank label hides that field when printing.
 */
using System.Collections.Generic;

namespace Entity
{
    public class MyPrintRecord
    {
        public string Id { get; set; }
        public string No { get; set; }
        public string NoLabel { get; set; } = "单号";
        public string Title { get; set; } = "收款收据";
        /// <summary>
        /// Only true adds the time to printed and exported dates; null or false shows the date
        /// alone.
        /// </summary>
        public bool? IsShowTime { get; set; }
        public string DateTimeLabel { get; set; } = "日期";
        public System.DateTime DateTime { get; set; }
        public string KinderLabel { get; set; } = "学生";
        public string Kinder { get; set; }
        public string ClassLabel { get; set; } = "班级";
        public string Class { get; set; }
        public string PayTypeLabel { get; set; } = "付款方式";
        public string PayType { get; set; }
        public decimal Amount { get; set; }
        public string People1Label { get; set; } = "收款人";
        public string People1 { get; set; }
        public string People2Label { get; set; } = "经手人";
        public string People2 { get; set; }
        public string ColNameLabel { get; set; } = "项目";
        public string ColPriceLabel { get; set; } = "单价";
        public string ColCountLabel { get; set; } = "数量";
        public string ColUnitLabel { get; set; } = "单位";
        public string ColAmountLabel { get; set; } = "金额";
        public string ColRemarkLabel { get; set; } = "备注";
        public string AmountHansLabel { get; set; } = "大写金额";
        public string AmountHans { get; set; }
        public string RightText { get; set; }
        public string BottomText { get; set; }
        public string CompanyText { get; set; }
        /// <summary>
        /// True leaves the receipt out of the monthly chart.
        /// </summary>
        public bool? IsDisabled { get; set; }
        /// <summary>
        /// Starts empty, so a new receipt has an item list ready to add to.
        /// </summary>
        public List<MyPrintRecordDetail> Details { get; set; } = new List<MyPrintRecordDetail>();
    }
}
