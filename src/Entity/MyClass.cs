/*
 * A class, identified and displayed by the inherited Id and Name.
 */
namespace Entity
{
    public class MyClass : MyBase
    {
    }
}
