// Stand-in for Ac.Products (the maker's product catalogue and licence client): the products, packages and
// components a tool belongs to, their key/value parameters, and what is installed on this machine.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ac.Products
{
    public class Component
    {
        public Component(string id, string displayName) { Id = id; DisplayName = displayName; }
        public string Id { get; }
        public string DisplayName { get; set; }
        public ParameterList Parameters { get; } = new ParameterList();
    }
}
