/*
 * Last-session settings; Font holds a font as invariant text.
 */
namespace Entity
{
    public class MyLastSetting
    {
        public string Font { get; set; }
    }
}
