// Stand-in for the Revit API (Autodesk.Revit.DB.FamilyType).
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Autodesk.Revit.DB
{
    /// <summary>Stand-in: one type of the family, holding a value per family parameter.</summary>
    public class FamilyType
    {
        internal readonly Dictionary<FamilyParameter, object> values = new Dictionary<FamilyParameter, object>();
        public FamilyType(string name) { Name = name; }
        public string Name { get; }
        public bool HasValue(FamilyParameter p) => values.ContainsKey(p);
        public double? AsDouble(FamilyParameter p) => values.TryGetValue(p, out var v) && v is double d ? d : (double?)null;
        public int? AsInteger(FamilyParameter p) => values.TryGetValue(p, out var v) && v is int i ? i : (int?)null;
        public string AsString(FamilyParameter p) => values.TryGetValue(p, out var v) ? v as string : null;
        public ElementId AsElementId(FamilyParameter p) => values.TryGetValue(p, out var v) ? v as ElementId : null;
        /// <summary>
        /// Gives the raw value in invariant culture, with none of Revit's display-unit formatting.
        /// </summary>
        public string AsValueString(FamilyParameter p) =>
            values.TryGetValue(p, out var v) && v != null ? Convert.ToString(v, CultureInfo.InvariantCulture) : null;
    }
}
