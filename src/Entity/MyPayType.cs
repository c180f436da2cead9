/*
 * A payment type, with only the inherited Id and Name.
 */
namespace Entity
{
    public class MyPayType : MyBase
    {
    }
}
