/*
 * Base for named lookup items. ToString shows Name, or empty text when Name is null.
 */
namespace Entity
{
    public class MyBase
    {
        public string Id { get; set; }
        public string Name { get; set; }

        public override string ToString() => Name ?? "";
    }
}
