// Stand-in for Ac.Products (the maker's product catalogue and licence client): the products, packages and
// components a tool belongs to, their key/value parameters, and what is installed on this machine.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ac.Products
{
    public class Parameter
    {
        public Parameter(string key, string value) { Key = key; Value = value; }
        public string Key { get; set; }
        public string Value { get; set; }
    }

    public class ParameterList : List<Parameter>
    {
        /// <summary>The value under the key, or null when the key is not there.</summary>
        public string GetValue(string key) => this.FirstOrDefault(p => p.Key == key)?.Value;
    }

    public class Component
    {
        public Component(string id, string displayName) { Id = id; DisplayName = displayName; }
        public string Id { get; }
        public string DisplayName { get; set; }
        public ParameterList Parameters { get; } = new ParameterList();
    }

    public class Package
    {
        public Package(string id, string displayName, params Component[] components) { Id = id; DisplayName = displayName; Components = components.ToList(); }
        public string Id { get; }
        public string DisplayName { get; }
        public List<Component> Components { get; }
    }

    /// <summary>A package as installed on this machine (none is, here).</summary>
    public class InstalledPackage
    {
        public Package Package { get; set; }
        public string Version { get; set; }
    }

    /// <summary>A component as installed on this machine, with its library folder.</summary>
    public class InstalledComponent
    {
        public Component Component { get; set; }
        public string LibraryLocation { get; set; }
    }

    /// <summary>What is installed here: no package and no component of the maker.</summary>
    public static class Installation
    {
        public static InstalledPackage FindPackage(Package package) => null;
        public static InstalledComponent FindComponent(Component component) => null;
    }
}
