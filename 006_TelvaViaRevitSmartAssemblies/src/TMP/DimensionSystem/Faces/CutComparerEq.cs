using System.Linq;
using Autodesk.Revit.DB;

namespace TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.Faces
{
    /// <summary>Two cuts found from different begin faces are the same cut when they are made of the same faces.</summary>
    public static class CutComparerEq
    {
        public static bool IsSame(Cut a, Cut b, Document doc)
        {
            if (a?.FacesInCut == null || b?.FacesInCut == null || a.FacesInCut.Count != b.FacesInCut.Count)
                return false;
            return a.FacesInCut.All(x => b.FacesInCut.Any(y => y.IsEqualTo(x, doc)));
        }
    }
}
