/*
 * A person entry, with only the inherited Id and Name.
 */
namespace Entity
{
    public class MyPeople : MyBase
    {
    }
}
