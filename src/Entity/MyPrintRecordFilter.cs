/*
 * Empty filter type passed when listing receipts.
 */
namespace Entity
{
    public class MyPrintRecordFilter
    {
    }
}
