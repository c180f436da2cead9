/*
 * Store for the class list, through one shared instance.
 */
using Entity;

namespace DataAgent
{
    public class DTClass : DTBase<MyClass>
    {
        public static DTClass Instance = new DTClass();

        private DTClass() : base(db => db.Classes) { }
    }
}
