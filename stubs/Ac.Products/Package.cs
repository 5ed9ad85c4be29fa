// Stand-in for Ac.Products (Ac.Products.Package).
using System.Collections.Generic;
using System.Linq;

namespace Ac.Products
{
    public class Package
    {
        public Package(string id, string displayName, params Component[] components) { Id = id; DisplayName = displayName; Components = components.ToList(); }
        public string Id { get; }
        public string DisplayName { get; }
        public List<Component> Components { get; }
    }
}
