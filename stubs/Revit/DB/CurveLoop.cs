// Stand-in for the Revit API (Autodesk.Revit.DB.CurveLoop).
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class CurveLoop : IEnumerable<Curve>
    {
        private readonly List<Curve> curves;
        public CurveLoop(IEnumerable<Curve> curves) { this.curves = curves.ToList(); }
        public IEnumerator<Curve> GetEnumerator() => curves.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => curves.GetEnumerator();

        /// <summary>
        /// Curves that don't join end to end are accepted here, unlike Revit.
        /// </summary>
        public static CurveLoop Create(IList<Curve> curves) => new CurveLoop(curves);
    }
}
