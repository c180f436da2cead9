/*
 * A student, linked to a class through ClassId.
 */
namespace Entity
{
    public class MyKinder : MyBase
    {
        public string ClassId { get; set; }
    }
}
