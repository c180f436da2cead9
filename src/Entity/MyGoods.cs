/*
 * A goods item with its default price, unit and amount.
 */
namespace Entity
{
    public class MyGoods : MyBase
    {
        public decimal Price { get; set; }
        public string Unit { get; set; }
        public decimal Amount { get; set; }
    }
}
