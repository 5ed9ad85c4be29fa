// Stand-in for the Revit API (Autodesk.Revit.DB.Document.LoadFamily). A family file here is a small XML file:
// <Family category="OST_..."> with <Parameter name value type builtin/> children (the instance parameters its
// instances carry, at their defaults) and one <Symbol name/> per type. The family takes the file's name.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Autodesk.Revit.DB
{
    public partial class Document
    {
        /// <summary>Loads a family file; false, and no family, when a family of that name is already loaded.</summary>
        public bool LoadFamily(string filename, out Family family)
        {
            family = null;
            CheckModifiable();
            var name = Path.GetFileNameWithoutExtension(filename);
            if (Elements.OfType<Family>().Any(f => f.Name == name)) return false;
            var root = XDocument.Load(filename).Root;
            var category = Category.Of((BuiltInCategory)Enum.Parse(typeof(BuiltInCategory), (string)root.Attribute("category") ?? "OST_GenericModel"));
            family = AddElement(new Family { Name = name, Category = category });
            foreach (var p in root.Elements("Parameter"))
            {
                var text = (string)p.Attribute("value");
                var bip = (BuiltInParameter)Enum.Parse(typeof(BuiltInParameter), (string)p.Attribute("builtin") ?? "INVALID");
                object value = (string)p.Attribute("type") == "Double" ? double.Parse(text, CultureInfo.InvariantCulture)
                    : (string)p.Attribute("type") == "Integer" ? (object)int.Parse(text) : text;
                family.SetParameter((string)p.Attribute("name"), value, bip);
            }
            foreach (var s in root.Elements("Symbol"))
                AddElement(new FamilySymbol { Name = (string)s.Attribute("name"), Family = family, Category = category });
            return true;
        }
    }
}
