using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.Managers.xx;

namespace TelvaVia.Revit.SmartAssemblies.Classes.GravityAndMass
{
    /// <summary>
    /// Rebars have no solid of their own, so their mass would be left out of an assembly's mass.
    /// Before the calculation the rebars are taken out of the element list (unless they are
    /// counted); the solid function gives each one a solid from its bounding box.
    /// </summary>
    public class NoSolidRebarMass
    {
        private readonly bool _includeRebars;
        private List<Element> _elements;
        private readonly List<Element> _rebars = new List<Element>();

        public NoSolidRebarMass(AssemblyInstance assembly, bool includeRebars)
        {
            _includeRebars = includeRebars;
        }

        public void PreGravityMassCalculation(List<Element> elements)
        {
            _rebars.Clear();
            _elements = elements;
            if (elements == null)
                return;
            _rebars.AddRange(elements.Where(IsRebar));
            if (!_includeRebars)
                elements.RemoveAll(IsRebar);
        }

        public Func<Element, Solid> GetRebarSolidFunc()
        {
            return e => IsRebar(e) && e.get_BoundingBox(null) != null ? BoxSolid(e.get_BoundingBox(null)) : null;
        }

        /// <summary>The solid of a box: its bottom rectangle extruded up to its top.</summary>
        private static Solid BoxSolid(BoundingBoxXYZ box)
        {
            XYZ a = box.Min, b = new XYZ(box.Max.X, box.Min.Y, box.Min.Z), c = new XYZ(box.Max.X, box.Max.Y, box.Min.Z), d = new XYZ(box.Min.X, box.Max.Y, box.Min.Z);
            var loop = CurveLoop.Create(new List<Curve> { Line.CreateBound(a, b), Line.CreateBound(b, c), Line.CreateBound(c, d), Line.CreateBound(d, a) });
            return GeometryCreationUtilities.CreateExtrusionGeometry(new List<CurveLoop> { loop }, XYZ.BasisZ, box.Max.Z - box.Min.Z);
        }

        /// <summary>Gives the element list back the rebars taken out before.</summary>
        public void PostGravityMassCalculation()
        {
            if (_elements != null && !_includeRebars)
                _elements.AddRange(_rebars.Where(r => !_elements.Contains(r)));
        }

        private static bool IsRebar(Element e)
        {
            return e?.Category != null && e.Category.Id.IntegerValue == (int)BuiltInCategory.OST_Rebar;
        }

        /// <summary>Rebars count in the mass when the configuration makes rebar images (its rebars are part of the drawings).</summary>
        public NoSolidRebarMass(AssemblyInstance assembly, DefaultWorkShopmanager configuration)
            : this(assembly, configuration?.AssemblyViewsConfig?.CreateRebarImages ?? false)
        {
        }
    }
}
