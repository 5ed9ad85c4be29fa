using System;
using Autodesk.Revit.DB;

namespace TelvaVia.Revit.SmartAssemblies.Classes
{
    public static class AssemblyData
    {
        /// <summary>The main element is a structural framing member whose location line is not level.</summary>
        public static bool IsAssemblyMainElementSlopedStructuralFraming(Element mainElement)
        {
            return mainElement?.Category?.Id.IntegerValue == (int)BuiltInCategory.OST_StructuralFraming
                && mainElement.Location is LocationCurve lc && lc.Curve != null
                && Math.Abs(lc.Curve.GetEndPoint(0).Z - lc.Curve.GetEndPoint(1).Z) > 1e-6;
        }
    }
}
