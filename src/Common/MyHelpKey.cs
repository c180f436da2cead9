/*
 * Keys whose names frmCommon uses as help text file names.
 */
namespace Common
{
    public enum MyHelpKey
    {
        wen_ti,
        jian_jie
    }
}
