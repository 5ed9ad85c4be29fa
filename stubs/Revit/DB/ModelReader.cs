// Stand-in only (no Revit API class): reads a model file of the host example into the Revit stand-in; the
// host opens its model with it, and Application.OpenDocumentFile opens a project file with it.
using System;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace Autodesk.Revit.DB
{
    /// <summary>
    /// Reads a plain XML model into the Revit stand-in: one child of &lt;Model&gt; per element, its tag the
    /// stand-in class (Element, FamilyInstance, FamilySymbol, Family, Level, ViewSection, ...), with id,
    /// name, category, type, family, super (the family instance it is nested in), assembly, level, elevation and active attributes, and &lt;Parameter&gt;,
    /// &lt;Location&gt; and &lt;BoundingBox&gt; children; &lt;Selection ids="..."/&gt; gives the selection.
    /// </summary>
    public static class ModelReader
    {
        public static Document Load(string path, out ElementId[] selection)
        {
            var root = XDocument.Load(path).Root;
            var doc = new Document { Title = (string)root.Attribute("title") ?? System.IO.Path.GetFileNameWithoutExtension(path), PathName = path };
            selection = new ElementId[0];
            foreach (var x in root.Elements())
            {
                if (x.Name == "Selection") { selection = Ids((string)x.Attribute("ids")); continue; }
                var type = typeof(Element).Assembly.GetType("Autodesk.Revit.DB." + x.Name.LocalName, true);
                var e = (Element)Activator.CreateInstance(type);
                if (x.Attribute("category") != null) e.Category = Category.Of((BuiltInCategory)Enum.Parse(typeof(BuiltInCategory), (string)x.Attribute("category")));
                e.Name = (string)x.Attribute("name") ?? "";
                if (x.Attribute("type") != null) e.TypeId = new ElementId(long.Parse((string)x.Attribute("type")));
                if (x.Attribute("level") != null) e.LevelId = new ElementId(long.Parse((string)x.Attribute("level")));
                if (x.Attribute("super") != null) ((FamilyInstance)e).SuperComponentId = new ElementId(long.Parse((string)x.Attribute("super")));
                if (x.Attribute("assembly") != null) e.AssemblyInstanceId = new ElementId(long.Parse((string)x.Attribute("assembly")));
                if (e is FamilySymbol s && x.Attribute("family") != null) s.Family = (Family)doc.GetElement(new ElementId(long.Parse((string)x.Attribute("family"))));
                if (e is Level l) l.Elevation = Num((string)x.Attribute("elevation") ?? "0");
                doc.AddElement(e, long.Parse((string)x.Attribute("id")));
                if (e is View v && (string)x.Attribute("active") == "true") doc.ActiveView = v;
                foreach (var p in x.Elements("Parameter"))
                {
                    var bip = (BuiltInParameter)Enum.Parse(typeof(BuiltInParameter), (string)p.Attribute("builtin") ?? "INVALID");
                    var text = (string)p.Attribute("value");
                    switch ((string)p.Attribute("type") ?? "String")
                    {
                        case "Double": e.SetParameter((string)p.Attribute("name"), Num(text), bip); break;
                        case "Integer": e.SetParameter((string)p.Attribute("name"), int.Parse(text), bip); break;
                        default: e.SetParameter((string)p.Attribute("name"), text, bip); break;
                    }
                }
                var loc = x.Element("Location");
                if (loc?.Attribute("point") != null) e.Location = new LocationPoint(Point((string)loc.Attribute("point")));
                else if (loc != null) e.Location = new LocationCurve(Line.CreateBound(Point((string)loc.Attribute("start")), Point((string)loc.Attribute("end"))));
                var box = x.Element("BoundingBox");
                if (box != null) e.BoundingBox = new BoundingBoxXYZ { Min = Point((string)box.Attribute("min")), Max = Point((string)box.Attribute("max")) };
            }
            doc.ResetChanges();
            return doc;
        }

        public static ElementId[] Ids(string text) =>
            (text ?? "").Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries).Select(i => new ElementId(long.Parse(i))).ToArray();

        public static XYZ Point(string text)
        {
            var n = text.Split(',').Select(Num).ToArray();
            return new XYZ(n[0], n[1], n[2]);
        }

        private static double Num(string text) => double.Parse(text, CultureInfo.InvariantCulture);
    }
}
