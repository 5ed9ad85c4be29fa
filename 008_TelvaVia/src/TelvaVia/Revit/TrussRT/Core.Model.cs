using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI.Selection;
using Tallenex.Revit.Truss;
using Tallenex.Revit.Truss.TrussGridUtils;
using TelvaVia.ElementUtils;
using TelvaVia.Utilities;

namespace TelvaVia.Revit.TrussRT
{
    public partial class Core
    {
        /// <summary>Grid spacing when the grid has no "Spacing" value.</summary>
        public const double DEFAULT_SPACING = 2.0;

        private const string NO_GRID = "Select a 3D grid (a family whose name starts with " + FAMILY_GRID_LEFTPART + ").";
        private const string NO_TRUSS_TYPE = "No truss type is loaded (a family whose name starts with " + FAMILY_TRUSS_LEFTPART + ").";

        /// <summary>Lets a pick take only the elements the predicate allows.</summary>
        private class PickFilter : ISelectionFilter
        {
            private readonly Func<Element, bool> allow;
            public PickFilter(Func<Element, bool> allow) { this.allow = allow; }
            public bool AllowElement(Element elem) => allow(elem);
            public bool AllowReference(Reference reference, XYZ position) => true;
        }

        private static bool IsOfFamily(Element e, string leftPart)
        {
            var fi = e as FamilyInstance;
            return fi?.Symbol?.Family != null && StringUtils.CompareByLeft(fi.Symbol.Family.Name, leftPart);
        }

        private static bool IsGrid(Element e) => IsOfFamily(e, FAMILY_GRID_LEFTPART);

        private static bool IsTruss(Element e) => IsOfFamily(e, FAMILY_TRUSS_LEFTPART);

        private static bool IsLine(Element e) => (e.Location as LocationCurve)?.Curve is Line;

        /// <summary>The first 3D grid in the selection, or null.</summary>
        private FamilyInstance GetSelectedGrid()
        {
            return (FamilyInstance)SelectionUtils.GetSelectionElements(uiDoc).FirstOrDefault(IsGrid);
        }

        private List<FamilyInstance> AllTrusses()
        {
            return new FilteredElementCollector(doc).OfClass(typeof(FamilyInstance)).Where(IsTruss).Cast<FamilyInstance>().ToList();
        }

        /// <summary>The selected trusses, or every truss of the model when none is selected.</summary>
        private List<FamilyInstance> SelectedTrussesOrAll()
        {
            var selected = SelectionUtils.GetSelectionElements(uiDoc).Where(IsTruss).Cast<FamilyInstance>().ToList();
            return selected.Count > 0 ? selected : AllTrusses();
        }

        /// <summary>The first truss in the selection, else the truss the user picks.</summary>
        private FamilyInstance PickTruss()
        {
            var selected = SelectionUtils.GetSelectionElements(uiDoc).FirstOrDefault(IsTruss);
            if (selected != null)
                return (FamilyInstance)selected;
            return (FamilyInstance)doc.GetElement(uiDoc.Selection.PickObject(ObjectType.Element, new PickFilter(IsTruss), "Select a truss"));
        }

        private Line PickLine(string prompt)
        {
            var picked = doc.GetElement(uiDoc.Selection.PickObject(ObjectType.Element, new PickFilter(IsLine), prompt));
            return (Line)((LocationCurve)picked.Location).Curve;
        }

        /// <summary>The trusses standing on the grid's axis, in order along it.</summary>
        private List<FamilyInstance> TrussesOnGrid(FamilyInstance grid)
        {
            var line = GridGeometry.GetGridLine(grid);
            if (line == null)
                return new List<FamilyInstance>();
            return AllTrusses().Where(t => TrussGeometry.GetOrigin(t) != null && GridGeometry.PlanDistance(line, TrussGeometry.GetOrigin(t)) <= GridGeometry.Tolerance)
                .OrderBy(t => GridGeometry.ParameterOnGrid(line, TrussGeometry.GetOrigin(t))).ToList();
        }

        /// <summary>The grid the truss stands on, or null.</summary>
        private FamilyInstance GridOfTruss(FamilyInstance truss)
        {
            return new FilteredElementCollector(doc).OfClass(typeof(FamilyInstance)).Where(IsGrid).Cast<FamilyInstance>()
                .FirstOrDefault(g => TrussesOnGrid(g).Any(t => t.Id == truss.Id));
        }

        private static double GridValue(FamilyInstance grid, string name, double defaultValue)
        {
            var p = grid.LookupParameter(name);
            return p != null && p.AsDouble() > 0 ? p.AsDouble() : defaultValue;
        }

        private static double Spacing(FamilyInstance grid) => GridValue(grid, "Spacing", DEFAULT_SPACING);

        /// <summary>
        /// The truss type to place on the grid: the one named trussmode, else the type of the grid's first
        /// truss, else the first truss type loaded; null when there is none.
        /// </summary>
        private FamilySymbol TrussType(FamilyInstance grid, string trussmode)
        {
            var types = new FilteredElementCollector(doc).OfClass(typeof(FamilySymbol)).Cast<FamilySymbol>()
                .Where(s => s.Family != null && StringUtils.CompareByLeft(s.Family.Name, FAMILY_TRUSS_LEFTPART)).ToList();
            if (!string.IsNullOrEmpty(trussmode))
                return types.FirstOrDefault(s => s.Name == trussmode);
            return TrussesOnGrid(grid).FirstOrDefault()?.Symbol ?? types.FirstOrDefault();
        }

        /// <summary>Places a truss of the type at the point, spanning across the grid, fitted to it.</summary>
        private FamilyInstance PlaceTruss(FamilySymbol symbol, XYZ point, FamilyInstance grid)
        {
            if (!symbol.IsActive)
                symbol.Activate();
            var truss = doc.Create.NewFamilyInstance(point, symbol, GridGeometry.SpanDirection(GridGeometry.GetGridLine(grid)), null, StructuralType.NonStructural);
            FitTrussToGrid(truss, grid);
            return truss;
        }

        /// <summary>Gives the truss the grid's span and height; true when a value changed.</summary>
        private static bool FitTrussToGrid(FamilyInstance truss, FamilyInstance grid)
        {
            bool changed = false;
            foreach (var name in new[] { TrussGeometry.SPAN, TrussGeometry.HEIGHT })
            {
                var from = grid.LookupParameter(name);
                var to = truss.LookupParameter(name);
                if (from != null && to != null && Math.Abs(from.AsDouble() - to.AsDouble()) > 1e-9)
                    changed |= to.Set(from.AsDouble());
            }
            return changed;
        }

        /// <summary>The highest level at or below the height, else the lowest level.</summary>
        private Level LevelAt(double z)
        {
            var levels = new FilteredElementCollector(doc).OfClass(typeof(Level)).Cast<Level>().OrderBy(l => l.Elevation).ToList();
            return levels.LastOrDefault(l => l.Elevation <= z + 1e-9) ?? levels.FirstOrDefault();
        }
    }
}
