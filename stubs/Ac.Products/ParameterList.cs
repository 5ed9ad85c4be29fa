// Stand-in for Ac.Products (Ac.Products.ParameterList).
using System.Collections.Generic;
using System.Linq;

namespace Ac.Products
{
    public class ParameterList : List<Parameter>
    {
        /// <summary>The value under the key, or null when the key is not there.</summary>
        public string GetValue(string key) => this.FirstOrDefault(p => p.Key == key)?.Value;
    }
}
