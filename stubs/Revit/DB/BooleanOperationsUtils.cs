// Stand-in for the Revit API (Autodesk.Revit.DB.BooleanOperationsUtils).
using System;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public static class BooleanOperationsUtils
    {
        /// <summary>Stand-in: boolean operations of boxes whose result is a box (a disjoint cutter, a cutter taking a
        /// whole slab off one side, the intersection); any other result can't be made.</summary>
        public static Solid ExecuteBooleanOperation(Solid a, Solid b, BooleanOperationsType type)
        {
            var owner = a.Faces.Size > 0 ? a.Faces.get_Item(0).Owner : null;
            double[] aMin = { a.Min.X, a.Min.Y, a.Min.Z }, aMax = { a.Max.X, a.Max.Y, a.Max.Z };
            double[] bMin = { b.Min.X, b.Min.Y, b.Min.Z }, bMax = { b.Max.X, b.Max.Y, b.Max.Z };
            bool disjoint = Enumerable.Range(0, 3).Any(i => bMax[i] <= aMin[i] || bMin[i] >= aMax[i]);
            XYZ P(double[] v) => new XYZ(v[0], v[1], v[2]);
            switch (type)
            {
                case BooleanOperationsType.Intersect:
                    if (disjoint) return new Solid();
                    return Solid.CreateBox(P(Enumerable.Range(0, 3).Select(i => Math.Max(aMin[i], bMin[i])).ToArray()),
                        P(Enumerable.Range(0, 3).Select(i => Math.Min(aMax[i], bMax[i])).ToArray()), owner);
                case BooleanOperationsType.Difference:
                    if (disjoint) return Solid.CreateBox(a.Min, a.Max, owner);
                    var open = Enumerable.Range(0, 3).Where(i => bMin[i] > aMin[i] || bMax[i] < aMax[i]).ToList();
                    if (open.Count == 1)
                    {
                        int i = open[0];
                        if (bMin[i] <= aMin[i]) aMin[i] = bMax[i];
                        else if (bMax[i] >= aMax[i]) aMax[i] = bMin[i];
                        else break;
                        return Solid.CreateBox(P(aMin), P(aMax), owner);
                    }
                    if (open.Count == 0) return new Solid();
                    break;
            }
            // Any result that is not a single box, such as a union or a cutter notching one side,
            // throws in this stub, whereas Revit computes such results.
            throw new Autodesk.Revit.Exceptions.InvalidOperationException("Failed to perform the Boolean operation for the two solids.");
        }
    }
}
