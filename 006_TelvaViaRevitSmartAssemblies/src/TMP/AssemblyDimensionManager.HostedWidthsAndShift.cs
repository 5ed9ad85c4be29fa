/*
 * Builds width dimensions for the features that belong to a main element in a section view, and
 * spaces out dimension strings that have already been created. GetPriorityByDirection finds the
 * two extreme points of a face set along a direction and matches each one to a face, falling back
 * to a bare point reference. CastInWidth, HostedMassesWidth and HostedSolidWidth each create a
 * CastInDimensionManager from the shared _config.Settings, the geometry helper and _ec.planes,
 * then wrap its results in DimensionsPair values. Any exception in these three gives back an empty
 * DimensionsPair. The ShiftDimensionsInPlace overloads pass each neighbouring pair in a list to
 * DimensionUtils.ChangeDimensionOffsetFromAnotherDimension, working from the end of the list to
 * the start.
 */
using TelvaVia.CollectionExtensions;
using TelvaVia.Common;
using TelvaVia.ElementUtils;
using TelvaVia.GeometryAnalyzer;
using TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.Priority;
using TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem;
using TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.GeometryParsing;
using TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.HostedElements;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using System.Collections.Generic;

namespace TelvaVia.Revit.SmartAssemblies.TMP
{
    public partial class AssemblyDimensionManager
    {

  
        /// <summary>
        /// Always returns exactly two entries, start first and end second, so callers can index
        /// them as [0] and [1]. An entry is either a face from allFacesByDirection or, if no face
        /// holds the extreme point, a reference made from that point alone.
        /// </summary>
        public static List<FaceAndReference> GetPriorityByDirection(Document doc, 
            List<FaceAndReference> allFaces,
            List<FaceAndReference> allFacesByDirection, 
            XYZ searchDirection)
        {
            ElementUtils.StorageClasses.PointAndItem mdp0;
            ElementUtils.StorageClasses.PointAndItem mdp1;
            List<FaceAndReference> outList = new List<FaceAndReference>();

            
            // The extreme points are taken over the whole allFaces set, but they are matched only
            // against allFacesByDirection, so an extreme point may lie on none of those faces.
            DimensionSystem.Edges.EdgeUtilities.GetMostDistantPointsByDirection(allFaces,
                    searchDirection,
                    out mdp0,
                    out mdp1);

            // Each candidate face first has the point mapped through its own T by ConvertEdgeP and
            // is then tested with a tolerance of 0.0001. Find returns the first match, so when a
            // point lies on several faces, the order of allFacesByDirection decides which one is
            // used.
            var findStart = allFacesByDirection.Find(x => TelvaVia.Geometry.PointUtils.IsPointOnFace(x.Face, ConvertEdgeP(mdp0.Point, x.T), 0.0001 ));
            var findEnd = allFacesByDirection.Find(x => TelvaVia.Geometry.PointUtils.IsPointOnFace(x.Face, ConvertEdgeP(mdp1.Point, x.T), 0.0001));

            if (findStart != null)
            {
                outList.Add(findStart);
            }
            else
            {
                // Fallback: the point's own end point reference stands in for a face, and the
                // third argument is null, so the entry carries no face.
                outList.Add(new FaceAndReference(mdp0.GetEndPointReference(), mdp0, null));
            }

            if (findEnd != null)
            {
                outList.Add(findEnd);
            }
            else
            {
                outList.Add(new FaceAndReference(mdp1.GetEndPointReference(), mdp1, null));
            }


            return outList;

        }

        /// <summary>
        /// Dimensions cast-in items of mainElement in two separate groups and returns them as a
        /// nested pair. Callers get an empty pair if anything throws.
        /// </summary>
        DimensionsPair CastInWidth(ElementUtils.GeometryUtils.CopiedGeometryHelper h,
            ViewSection view,
              List<Element> elements,
              Element mainElement,
              Transform mainElementTransform,
              XYZ searchDirection,
              DimensionType dt,
              List<DimensionSystem.FaceAndReference> mainElementStartEnd,
               Line topLine,
                Line bottomLine,
                PositionVectors pv,
                StructuralMaterialType mt,
                DimensionSystem.Config.VisibilityFilter visibilityFilter
            )
        {
            var dimensionsPair = new DimensionsPair();
            try
            {
                // Uses the single visibilityFilter it was given, with no separate steel or
                // concrete filter as in the methods below.
                var manager = new DimensionSystem.HostedElements.CastInDimensionManager(view,
                                                            mainElement,
                                                            mainElementStartEnd,
                                                            mainElementTransform,
                                                            pv,
                                                            true,
                                                            visibilityFilter,

                                       _config.Settings,
                                       h,
                                       _ec.planes,
               true,
               true);

                // ANALYZE_HOSTED and IS_CONCRETE are switched on only for concrete. Any other
                // material type leaves whatever the manager sets by default.
                if (mt == StructuralMaterialType.Concrete)
                {
                    manager.ANALYZE_HOSTED = true;
                    manager.IS_CONCRETE = true;
                }

                List<FamilyInstance> mainElementGreaterThanThreeInch;
                List<FamilyInstance> mainElementLessThanThreeInch;
                // GetCastIn fills the two out lists, which are then dimensioned with separate
                // CastInDimensionWidth calls so each group yields its own result.
                GetCastIn(elements, mainElement, out mainElementGreaterThanThreeInch, out mainElementLessThanThreeInch,mt,view);

                var startCastInList = manager.CastInDimensionWidth(mainElementGreaterThanThreeInch,
                                                                   searchDirection,
                                                                   topLine,
                                                                    bottomLine,
                                                                    dt, true
                                                                  );
                var lessThanCastInList = manager.CastInDimensionWidth(mainElementLessThanThreeInch,
                                                                   searchDirection,
                                                                   topLine, bottomLine,
                                                                   dt, true
                                                                  );

                // The result's first half holds the two cast-in results in the order (first list,
                // second list). The second half is made of two empty pairs, which keeps the
                // four-slot shape that callers may expect.
                return new DimensionsPair(new DimensionsPair(startCastInList, lessThanCastInList),
                     new DimensionsPair(new DimensionsPair(), new DimensionsPair())
                    );
            }
            catch { }

            // Reached only when an exception was swallowed above, giving an empty pair.
            return dimensionsPair;

        }

        /// <summary>
        /// Only does work when mainElement is a HostObject. For any other element, or on an
        /// exception, it returns an empty pair. Only visibilityFilterConcrete is passed on to the
        /// managers.
        /// </summary>
        DimensionsPair HostedMassesWidth(ElementUtils.GeometryUtils.CopiedGeometryHelper h,
            ViewSection view,
      List<Element> elements,
      Element mainElement,
      Transform mainElementTransform,
      XYZ searchDirection,
      DimensionType dt,
      List<DimensionSystem.FaceAndReference> mainElementStartEnd,
       Line topLine,
        Line bottomLine,
        PositionVectors pv,
         DimensionSystem.Config.VisibilityFilter visibilityFilterSteel,
         DimensionSystem.Config.VisibilityFilter visibilityFilterConcrete
    )
        {
            var dimensionsPair = new DimensionsPair();
            try
            {
                if (mainElement is HostObject)
                {
                    //Cast in place widths
                    var manager = new DimensionSystem.HostedElements.CastInDimensionManager(view,
                                                                mainElement,
                                                                mainElementStartEnd,
                                                                mainElementTransform,
                                                                pv,
                                                                true,
                                                                visibilityFilterConcrete,

                                           _config.Settings,
                                           h,
                                           _ec.planes,
                   false,
                   true);


                    manager.ANALYZE_HOSTED = true;
                    manager.IS_CONCRETE = true;

                    //Sweeps widths
                    var sweeps = HostUtils.GetSweeps(mainElement as HostObject, view);
                    // Sweeps come from the host itself through HostUtils.GetSweeps, filtered by
                    // the view, and are measured against the same top and bottom lines as the
                    // other widths.
                    var sweepsData = manager.SweepWidth(sweeps, searchDirection, topLine, bottomLine, dt);

                  
                    // The sweeps variable is reused here to hold the SlabEdge elements found in
                    // the elements list, not on the host.
                    sweeps = elements.FindAll(x => x is SlabEdge);
                    //add slabedge
                    if (sweeps.Count > 0)
                    {
                        // A second, separately set up manager measures the slab edges with the
                        // same arguments. The first manager has already been used for the host's
                        // sweeps.
                        var manager2 = new DimensionSystem.HostedElements.CastInDimensionManager(view,
                                                                   mainElement,
                                                                   mainElementStartEnd,
                                                                   mainElementTransform,
                                                                   pv,
                                                                   true,
                                                                   visibilityFilterConcrete,

                                              _config.Settings,
                                              h,
                                              _ec.planes,
                      false,
                      true);

                        manager2.ANALYZE_HOSTED = true;
                        manager2.IS_CONCRETE = true;
                        var sweepsData2 = manager2.SweepWidth(sweeps, searchDirection, topLine, bottomLine, dt);
                        // Nests the host-sweep result first and the slab-edge result second. When
                        // there are no slab edges, only the sweep result is returned.
                        sweepsData = new DimensionsPair(sweepsData,
                    sweepsData2);
                    }
                   
                    return sweepsData;
                }

            }
            catch { }

            return dimensionsPair;
        }

        /// <summary>
        /// Works only when _cp.FrontCuttingPlanes exists and its CutOutSolids list is non-empty.
        /// Otherwise, or on an exception, it returns an empty pair.
        /// </summary>
        DimensionsPair HostedSolidWidth(ElementUtils.GeometryUtils.CopiedGeometryHelper h,
           ViewSection view,
     List<Element> elements,
     Element mainElement,
     Transform mainElementTransform,
     XYZ searchDirection,
     DimensionType dt,
     List<DimensionSystem.FaceAndReference> mainElementStartEnd,
      Line topLine,
       Line bottomLine,
       PositionVectors pv,
        DimensionSystem.Config.VisibilityFilter visibilityFilterSteel,
         DimensionSystem.Config.VisibilityFilter visibilityFilterConcrete
   )
        {
            var dimensionsPair = new DimensionsPair();
            try
            {
                if (_cp.FrontCuttingPlanes != null)
                {
                    if (_cp.FrontCuttingPlanes.CutOutSolids != null)
                    {
                        if (_cp.FrontCuttingPlanes.CutOutSolids.Count > 0)
                        {
                            //Cast in place widths
                            var manager = new DimensionSystem.HostedElements.CastInDimensionManager(view,
                                                                        mainElement,
                                                                        mainElementStartEnd,
                                                                        mainElementTransform,
                                                                        pv,
                                                                        true,
                                                                        visibilityFilterConcrete,
                                               _config.Settings,
                                               h,
                                               _ec.planes,
                       reverseOrderOnEndFaces:false,
                       true);

                            manager.ANALYZE_HOSTED = true;
                            manager.IS_CONCRETE = true;

                            // The guard above checks CutOutSolids, but the faces that are actually
                            // measured come from CutOutSolidsFaces. mainElementStartEnd is passed
                            // both to the constructor and to this call.
                            return manager.CutedSolidWidth(_cp.FrontCuttingPlanes.CutOutSolidsFaces, searchDirection, topLine, bottomLine, dt, true, mainElementStartEnd);
                         
                        }
                    }
                }

            }
            catch { }

            return dimensionsPair;
        }
       

       

      

        /// <summary>
        /// Does nothing for an empty list or a single dimension. The loop goes from the last index
        /// down to 1, and index 0 is skipped by the check inside. For three dimensions it calls the
        /// helper with (1, 2) and then with (0, 1). Each call uses zero extra spacing, the view's
        /// scale and the view direction. Exceptions are swallowed, so a failure partway through
        /// leaves the earlier adjustments in place.
        /// </summary>
        public static void ShiftDimensionsInPlace(List<Dimension> createdDimensions, XYZ pushVec,
            View view)
        {
            try
            {
                //Deal with leader overlay
                if (createdDimensions.Count > 1)
                {
                    for (int i = createdDimensions.Count - 1; i >= 0; i--)
                    {
                        if (i != 0)
                        {
                             DimensionUtils.ChangeDimensionOffsetFromAnotherDimension(createdDimensions[i - 1],
              createdDimensions[i],
              pushVec,
              additionalSpaceMm: 0,
              view.Scale,
              view.ViewDirection);
                        }
                    }
                }
            }
            catch { }
        }


        /// <summary>
        /// Works the same way as the Dimension overload. In addition, the vector returned for each
        /// pair is used to move the SmartDimensionsTag of the earlier item (i - 1) by the same
        /// amount.
        /// </summary>
        public static void ShiftDimensionsInPlace(List<DimensionInfo> createdDimensions, XYZ pushVec,
            View view)
        {
            try
            {
                //Deal with leader overlay
                if (createdDimensions.Count > 1)
                {
                    for (int i = createdDimensions.Count - 1; i >= 0; i--)
                    {
                        if (i != 0)
                        {

                           var xyz= DimensionUtils.ChangeDimensionOffsetFromAnotherDimension(createdDimensions[i - 1].Dimension,
  createdDimensions[i].Dimension,
  pushVec,
  additionalSpaceMm: 0,
  view.Scale,
  view.ViewDirection);


                            // Items without a tag are skipped. The move uses the tag's own
                            // Document and Id rather than the view's document.
                            if (createdDimensions[i - 1].SmartDimensionsTag != null)
                            {
                                ElementTransformUtils.MoveElement(createdDimensions[i - 1].SmartDimensionsTag.Document, createdDimensions[i - 1].SmartDimensionsTag.Id, xyz);
                            }

                          
                        }
                    }
                }
            }
            catch { }
        }

    }
}
