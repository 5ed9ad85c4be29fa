// Stand-in for the Revit API (Autodesk.Revit.DB): parameter bindings. Binding a parameter definition to
// categories gives every element of those categories (or their types, for a type binding) the parameter,
// those added later too.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class BindingMap
    {
        private readonly Document document;
        private readonly Dictionary<string, (Definition definition, ElementBinding binding)> map = new Dictionary<string, (Definition, ElementBinding)>();
        internal BindingMap(Document document) { this.document = document; }
        public bool Contains(Definition definition) => map.ContainsKey(definition.Name);

        /// <summary>Binds the definition; false when it is bound already.</summary>
        public bool Insert(Definition definition, Binding binding, BuiltInParameterGroup group)
        {
            if (map.ContainsKey(definition.Name) || !(binding is ElementBinding eb)) return false;
            document.CheckModifiable();
            map[definition.Name] = (definition, eb);
            foreach (var e in document.Elements) BindTo(e);
            return true;
        }

        /// <summary>Stand-in: gives an element of a bound category (or its type, for a type binding) the bound
        /// parameters; elements added later get them too, as in Revit.</summary>
        internal void BindTo(Element e)
        {
            foreach (var (definition, eb) in map.Values.Where(b => e.Category != null && b.binding.Categories.Contains(e.Category)))
            {
                var target = eb is TypeBinding ? document.GetElement(e.GetTypeId()) : e;
                target?.AddParameter(definition.Name, definition.ParameterType == ParameterType.Text ? StorageType.String : StorageType.Double);
            }
        }
    }
}
