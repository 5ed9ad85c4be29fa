// Stand-in for the maker's Ac.Products library: the product catalogue an add-in reads about itself
// (package, installed package, component and its key/value parameters, installed component).
using System.Collections.Generic;

namespace Ac.Products
{
    public class Parameter
    {
        public Parameter() { }
        public Parameter(string key, string value) { Key = key; Value = value; }
        public string Key { get; set; }
        public string Value { get; set; }
    }

    /// <summary>The component's parameters; GetValue gives the first value under a key, or null.</summary>
    public class ParameterCollection : List<Parameter>
    {
        public string GetValue(string key) => Find(p => p.Key == key)?.Value;
    }

    public class Component
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public ParameterCollection Parameters { get; } = new ParameterCollection();
    }

    public class InstalledComponent
    {
        public string Id { get; set; }
        public string Version { get; set; }
        public string LibraryLocation { get; set; }
    }

    public class Package
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public List<Component> Components { get; } = new List<Component>();
    }

    public class InstalledPackage
    {
        public string Id { get; set; }
        public string Version { get; set; }
        public string InstallLocation { get; set; }
        public List<InstalledComponent> Components { get; } = new List<InstalledComponent>();
    }
}
