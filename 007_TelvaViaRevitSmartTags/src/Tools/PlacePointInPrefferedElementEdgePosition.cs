/*
 * Finds anchor points on an element for tag placement: its extreme corners measured along the
 * view's right and up directions, plus midpoints of their edges and the centre. An assembly with
 * exactly one main element is measured as that element. Other assemblies are measured from points
 * gathered from their members. GetPoint maps a preferred horizontal and vertical position to one
 * of these points. It falls back to the model bounding-box centre when a corner could not be
 * found.
 */
using TelvaVia.ElementUtils;
using TelvaVia.ElementUtils.GeometryUtils;
using TelvaVia.Revit.FramingExtensions4D.Classes.Utils;
using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.SmartTags;
using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.SmartTags.Enums;
using TelvaVia.Revit.Extentions.GravityPoint;
using Autodesk.Revit.DB;
using System.Collections.Generic;
using System.Linq;

namespace TelvaVia.Revit.SmartTags.Tools
{
    public class PlacePointInPrefferedElementEdgePosition
    {
        public PlacePointInPrefferedElementEdgePosition(Element elToTag, View view)
        {
            List<XYZ> pointsOfElementToMesureDistance = null;
            // The category is taken from the element as passed in, before any assembly is replaced
            // by its single main element.
            ElementCategory = (BuiltInCategory)elToTag.Category.Id.IntegerValue;
            if (elToTag is AssemblyInstance assemblyInstance)
            {
                var elements = assemblyInstance.GetMainElementsOfAssembly();
                if (elements.Count == 1)
                {
                    elToTag = elements[0];
                }
                else
                {
                    // For these assemblies, the measured points come from selected members instead
                    // of the assembly's own geometry.
                    pointsOfElementToMesureDistance = GetPointsOfAssemblyInstance(assemblyInstance);
                }
            }
            _elForGeometryMeasure = elToTag;
            // Fills the four corner fields from the element, or from the supplied points when an
            // assembly provided them.
            ElementGeometryBoundaryUtils.GetMostDistantPointsOfElement(elToTag, view.RightDirection, view.ViewDirection, view.UpDirection, out bottomLeft, out bottomRight, out topLeft, out topRight, true, pointsOfElementToMesureDistance, true);
        }

        public Element GetElementForGeometryMeasure()
        {
            return _elForGeometryMeasure;
        }

        private Element _elForGeometryMeasure;
        public XYZ bottomLeft, bottomRight, topLeft, topRight;
        private BuiltInCategory ElementCategory;

        public XYZ GetPoint(TaggingDetails td)
        {
            return GetPoint(td.PreferredPosition.TagginRulePositionHorizontal, td.PreferredPosition.TagginRulePositionVertical);
        }

        public XYZ GetPoint(TagginRulePositionHorizontal tHor, TagginRulePositionVertical tVer)
        {
            // If any corner is missing, the centre of the model bounding box is returned whatever
            // position was asked for.
            if (topLeft == null || topRight == null || bottomLeft == null || bottomRight == null)
            {
                BoundingBoxXYZ boundingBox = _elForGeometryMeasure.get_BoundingBox(null);
                return (boundingBox.Min + boundingBox.Max) / 2;
            }

            // For edge midpoints with topLeft (0,2,0) and topRight (4,2,0), Middle/Top gives
            // (2,2,0); the four corner cases return a corner unchanged.
            if (tHor == TagginRulePositionHorizontal.Middle && tVer == TagginRulePositionVertical.Top)
            {
                return (topLeft + topRight) / 2;
            }
            if (tHor == TagginRulePositionHorizontal.Middle && tVer == TagginRulePositionVertical.Bottom)
            {
                return (bottomLeft + bottomRight) / 2;
            }
            if (tHor == TagginRulePositionHorizontal.Left && tVer == TagginRulePositionVertical.Middle)
            {
                return (bottomLeft + topLeft) / 2;
            }
            if (tHor == TagginRulePositionHorizontal.Right && tVer == TagginRulePositionVertical.Middle)
            {
                return (bottomRight + topRight) / 2;
            }
            if (tHor == TagginRulePositionHorizontal.Left && tVer == TagginRulePositionVertical.Bottom)
            {
                return bottomLeft;
            }
            if (tHor == TagginRulePositionHorizontal.Left && tVer == TagginRulePositionVertical.Top)
            {
                return topLeft;
            }
            if (tHor == TagginRulePositionHorizontal.Right && tVer == TagginRulePositionVertical.Top)
            {
                return topRight;
            }
            if (tHor == TagginRulePositionHorizontal.Right && tVer == TagginRulePositionVertical.Bottom)
            {
                return bottomRight;
            }

            // Only Middle/Middle, or a combination not matched above, reaches this point; generic
            // models and detail components then use the bounding-box centre.
            if (ElementCategory == BuiltInCategory.OST_GenericModel || ElementCategory == BuiltInCategory.OST_DetailComponents)
            {
                var boundingBox = _elForGeometryMeasure.get_BoundingBox(null);
                return (boundingBox.Min + boundingBox.Max) / 2;
            }

            // Otherwise the centre is the average of the four corners, for example corners at x 0
            // and 4 and y 0 and 2 give (2,1,0).
            return (bottomLeft + topLeft + bottomRight + topRight) / 4;
        }

        private List<XYZ> GetPointsOfAssemblyInstance(AssemblyInstance assemblyInstance)
        {
            List<Element> elementsOfAssembly = assemblyInstance.GetAllAssemblyElements();

            var frameHosts = FrameAssemblyUtils.GetFrameHostFromMembers(elementsOfAssembly).Cast<Element>().ToList();

            // Doors and gravity-point elements are dropped from the members before measuring.
            elementsOfAssembly.RemoveAll(x => x.IsElementOfCategory(BuiltInCategory.OST_Doors));
            elementsOfAssembly.RemoveAll(x => x.IsElementPelreLiaGravityPoint());
            if (frameHosts.Any())
            {
                elementsOfAssembly.RemoveAll(x => frameHosts.Any(y => y.Id == x.Id));
            }

            // When the assembly has frame hosts, only their geometry points are used; otherwise
            // the points of the remaining members are used.
            return (frameHosts.Count > 0 ? frameHosts : elementsOfAssembly).GetAllPointsInGeometry();
        }
    }
}
