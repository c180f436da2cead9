/*
 * One item line of a receipt.
 */
namespace Entity
{
    public class MyPrintRecordDetail
    {
        public string Name { get; set; }
        public decimal Price { get; set; }
        public decimal Count { get; set; }
        public string Unit { get; set; }
        public decimal Amount { get; set; }
        public string Remark { get; set; }
        public int IndexNo { get; set; }

        /// <summary>
        /// Computed on each read and separate from the stored Amount, which is the value printing
        /// and export use.
        /// </summary>
        public decimal RowTotal => Price * Count;
    }
}
