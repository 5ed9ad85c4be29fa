// Stand-in for Ac.Products (Ac.Products.Parameter).
namespace Ac.Products
{
    public class Parameter
    {
        public Parameter(string key, string value) { Key = key; Value = value; }
        public string Key { get; set; }
        public string Value { get; set; }
    }
}
