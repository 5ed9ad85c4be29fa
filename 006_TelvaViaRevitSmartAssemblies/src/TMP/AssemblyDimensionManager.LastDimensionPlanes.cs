/*
 * Moves the top, bottom, left and right planes of an element to the lines of dimensions that have
 * already been created. Each moved plane keeps its original normal and passes through a point on
 * the first usable dimension of that side. Any side that has no such dimension, or whose update
 * throws, keeps its original plane. The front and back planes are carried over unchanged.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System.Collections.Generic;
using System.Linq;
using TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem;
using TelvaVia.WorkshopDrawings;
using TelvaVia.Geometry;

namespace TelvaVia.Revit.SmartAssemblies.TMP
{
    public partial class AssemblyDimensionManager
    {
        /// <summary>
        /// The top and bottom planes come from the two separate lists, and the left and right
        /// planes come from the side pair.
        /// </summary>
        private ElementPlanes GetlastDimensionPlanes(ElementPlanes elementPlanes, List<DimensionInfo> createdTopDimensions, List<DimensionInfo> createdBottomDimensions, DimensionsPair side)
        {
            // A new ElementPlanes built from the same six sides, so assigning a side of aux below
            // does not reassign it on elementPlanes.
            ElementPlanes aux = new ElementPlanes(elementPlanes.Left, elementPlanes.Right, elementPlanes.Top, elementPlanes.Bottom, elementPlanes.Front, elementPlanes.Back);
            try
            {
                // Each side has its own try block, so an exception on one side leaves that side at
                // its original plane while the remaining sides are still updated.
                try
                {
                    //Update top plane
                    if (createdTopDimensions.Count > 0)
                    {
                        // Entries whose Dimension is null are skipped, and if every entry is null
                        // the top plane is left as copied.
                        DimensionInfo top = createdTopDimensions.FirstOrDefault(x => x.Dimension != null);
                        if (top != null)
                        {
                            // Evaluate(0, false) takes the point at raw parameter 0 of the
                            // dimension's curve, so the plane is parallel to the old top plane and
                            // moves onto that dimension line.
                            aux.Top = new ElementSidePlane(PlaneUtils.NewPlane(elementPlanes.Top.Plane.Normal, top.Dimension.Curve.Evaluate(0, false)), false);

                        }
                    }
                }
                catch
                {

                }
                try
                {
                    //Update bottom plane
                    if (createdBottomDimensions.Count > 0)
                    {
                        DimensionInfo bottom = createdBottomDimensions.FirstOrDefault(x => x.Dimension != null);
                        if (bottom != null)
                        {
                            aux.Bottom = new ElementSidePlane(PlaneUtils.NewPlane(elementPlanes.Bottom.Plane.Normal, bottom.Dimension.Curve.Evaluate(0, false)), false);

                        }
                    }
                }
                catch
                {

                }
                try
                {
                    //Update left plane
                    if (side.TopOrLeftDimensions.Count > 0)
                    {
                        // The left plane takes its point from TopOrLeftDimensions, and the right
                        // plane below uses BottomOrRightDimensions.
                        DimensionInfo left = side.TopOrLeftDimensions.FirstOrDefault(x => x.Dimension != null);
                        if (left != null)
                        {
                            aux.Left = new ElementSidePlane(PlaneUtils.NewPlane(elementPlanes.Left.Plane.Normal, left.Dimension.Curve.Evaluate(0, false)), false);

                        }
                    }

                }
                catch
                {

                }
                try
                {
                    //Update right plane
                    if (side.BottomOrRightDimensions.Count > 0)
                    {
                        DimensionInfo right = side.BottomOrRightDimensions.FirstOrDefault(x => x.Dimension != null);
                        if (right != null)
                        {
                            aux.Right = new ElementSidePlane(PlaneUtils.NewPlane(elementPlanes.Right.Plane.Normal, right.Dimension.Curve.Evaluate(0, false)), false);

                        }
                    }
                }
                catch
                {

                }
            }
            catch
            {

            }
            // The caller still gets aux if an update fails.
            return aux;
        }
    }
}
