using System.Linq;
using Autodesk.Revit.DB;

namespace TelvaVia.Geometry
{
    public static class CurveArrayUtils
    {
        /// <summary>
        /// The loop whose edges are longest in total (a face's outer loop); null for no loops.
        /// </summary>
        public static EdgeArray GetLongestEdgeLoop(EdgeArrayArray loops)
        {
            return loops.Cast<EdgeArray>().OrderByDescending(l => l.Cast<Edge>().Sum(e => e.ApproximateLength)).FirstOrDefault();
        }
    }
}
