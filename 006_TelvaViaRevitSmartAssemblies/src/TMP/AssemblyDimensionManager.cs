/*
 * Builds dimension strings in section views of an assembly by setting up a CastInDimensionManager
 * for each kind of measurement and returning its result as a DimensionsPair. Each manager gets the
 * view, the main element, its transform, the position vectors, a visibility filter, the settings
 * from _config, the CopiedGeometryHelper and the planes held in _ec. The cast-in methods first
 * call GetCastIn, which picks framing and connection family instances by category, material and
 * view visibility. _ec, and for the cut-solid height also _cp, must hold values before these
 * methods run. The grid, gravity point and cut-solid methods catch every exception and then return
 * an empty pair.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using TelvaVia.ElementUtils.GeometryUtils;
using TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem;
using TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.Config;
using TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig;
using TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.DimensionComments;
using TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.GeometryParsing;
using TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.HostedElements;
using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.Managers.xx;
using TelvaVia.Revit.FramingDimensioning.DataAccess.Repositories;
using TelvaVia.Revit.FramingDimensioning.Common.Providers.ParameterProviders;

namespace TelvaVia.Revit.SmartAssemblies.TMP
{
    public partial class AssemblyDimensionManager
    {
        private VisibilityFilter _visibilityFilterForHostedSteel;
        private VisibilityFilter _visibilityFilterForHostedConcrete;
        private VisibilityFilter _visibilityFilterForGeometry;
        /// <summary>
        /// Read once, when the object is created; its Settings object goes to every
        /// CastInDimensionManager built in this class.
        /// </summary>
        private MainConfig _config = MainConfig.GetConfig();
        /// <summary>
        /// GetCastIn reads VisibilityConcreteDetails from this field, so it must be assigned before
        /// any cast-in method runs; neither constructor shown sets it.
        /// </summary>
        private SmartAssembliesSettingsVM _settings;
        private List<Rebar> _rebars;
        private List<RebarInSystem> _rebarsInSystem;
        private List<RebarContainer> _rebarContainers;
        /// <summary>
        /// Its planes are passed to every CastInDimensionManager created here, so reading them
        /// throws if this field is still null.
        /// </summary>
        private ElementCuts _ec;
        /// <summary>
        /// HostedSolidHeight reads FrontCuttingPlanes from this parser; if it is null, that
        /// method's catch block returns an empty pair instead of throwing.
        /// </summary>
        private ElementCutsParser _cp;
        private bool _showProgressMessages;

        public Autodesk.Revit.DB.Transaction _tr;

        /// <summary>
        /// Overload that forwards every argument and passes false for the last parameter of the
        /// longer CreateDimensions.
        /// </summary>
        public void CreateDimensions(TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.Managers.xx.DefaultWorkShopmanager dConfig, List<Element> elements, Element mainAssemblyElement, List<View> allViews, AssemblyInstance assembly, bool showProgressMessages, bool isFreeViews)
        {
            CreateDimensions(dConfig, elements, mainAssemblyElement, allViews, assembly, showProgressMessages, isFreeViews, false);
        }
        /// <summary>
        /// Loads every dimensioning configuration for the document through SmartAssembliesCache,
        /// then chains to the constructor that takes the list.
        /// </summary>
        public AssemblyDimensionManager(Document doc, ISmartDimensionsAvailableParameterFilters documentParameterProvider)
            : this(TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.SmartAssembliesCache.GetAllDimensioningConfigsFull(doc),
                doc,
                documentParameterProvider)
        { }

        /// <summary>
        /// Starts as an empty list, but the list constructor always replaces it with the list it is
        /// given.
        /// </summary>
        private List<SmartAssembliesSettingsVM> _dimesniningConfigs = new List<SmartAssembliesSettingsVM>();

        public AssemblyDimensionManager(List<SmartAssembliesSettingsVM> dimensionConfig,  Document doc, 
            ISmartDimensionsAvailableParameterFilters documentParameterProvider)
        {
            // The caller's list is stored as passed, so later changes the caller makes to it show
            // up here, and a null argument leaves this field null.
            _dimesniningConfigs = dimensionConfig;
            // The style setter is bound to the document given here, so this manager should be used
            // only with views from that document.
            _detailLineStyleSetter = new DetailLineStyleSetter(doc);
            _documentParameterProvider = documentParameterProvider;
        }

        private View _active;
        private readonly DetailLineStyleSetter _detailLineStyleSetter;
        private readonly ISmartDimensionsAvailableParameterFilters _documentParameterProvider;

        /// <summary>
        /// Sends one reference to exactly one of two arrays: to raSingleTop when isTop is true, and
        /// to raSingleBottom otherwise.
        /// </summary>
        private static void AddTopOrBottom(
            ReferenceArray raSingleTop,
            ReferenceArray raSingleBottom,
            Reference reference,
            bool isTop)
        {
            if (isTop)
            {
                raSingleTop.Append(reference);
            }
            else
            {
                raSingleBottom.Append(reference);
            }
        }

        // Main assembly
        private DimensionsPair CastInsDetailSectionHeight(CopiedGeometryHelper h, ViewSection view, List<Element> elements,
                                                                                    Element mainElement,
                                                                                    Transform mainElementTransform,
                                                                                    XYZ searchDirection,
                                                                                    DimensionType dt,
                                                                                    Line line,
                                                                                    List<FaceAndReference> priorityTopBottom,
                                                                                    PositionVectors pv,
                                                                                    VisibilityFilter visibilityFilter,
                                                                                    StructuralMaterialType mt,
                                                                                    bool measureLeft = true)
        {
            // The last true argument is passed only by the two cast-in detail methods; the hosted
            // and solid managers leave that parameter at its default.
            CastInDimensionManager man = new CastInDimensionManager(view, mainElement, priorityTopBottom,
                                                           mainElementTransform, pv, visibilityFilter, _config.Settings, h, this._ec.planes, true);
            // Concrete is the only material that turns on hosted analysis and the concrete flag;
            // for steel and other materials the manager keeps its defaults.
            if (mt == StructuralMaterialType.Concrete)
            {
                man.ANALYZE_HOSTED = true;
                man.IS_CONCRETE = true;
            }
            List<FamilyInstance> castInElements;
            List<FamilyInstance> castInElementsConections;
            // The same material and view are passed on, so GetCastIn returns only items of
            // material mt whose category is visible in this view.
            GetCastIn(elements, mainElement, out castInElements, out castInElementsConections, mt, view);

            
            // Framing and connection items are measured separately, using the same line, dimension
            // type and side, so each list can give its own string.
            var postMain = man.CastInDimensionHeight(castInElements, searchDirection, line, dt, measureLeft);
            var postConections = man.CastInDimensionHeight(castInElementsConections, searchDirection, line, dt, measureLeft);

            // The first half nests the framing result with the connection result; the second half
            // stays empty.
            return new DimensionsPair(new DimensionsPair(postMain, postConections), new DimensionsPair());  //We add the empty, because we are dimension based in bottom left to top, in all the rest we can have the values in top and bottom
        }


        // Main assembly
        private DimensionsPair CastInsDetailSectionHeightBothSides(CopiedGeometryHelper h, ViewSection view, List<Element> elements,
                                                                                    Element mainElement,
                                                                                    Transform mainElementTransform,
                                                                                    XYZ searchDirection,
                                                                                    DimensionType dt,
                                                                                    Line leftLine,
                                                                                    Line rightLine,
                                                                                    List<FaceAndReference> priorityTopBottom,
                                                                                    PositionVectors pv,
                                                                                    StructuralMaterialType mt,
                                                                                    VisibilityFilter visibilityFilter)
        {
            // Same setup as the one-sided version, but here the results are measured against both
            // leftLine and rightLine.
            CastInDimensionManager man = new CastInDimensionManager(view, mainElement, priorityTopBottom,
                                                           mainElementTransform, pv, visibilityFilter, _config.Settings, h, this._ec.planes, true);

            if (mt == StructuralMaterialType.Concrete)
            {
                man.ANALYZE_HOSTED = true;
                man.IS_CONCRETE = true;
            }

            List<FamilyInstance> castInElements;
            List<FamilyInstance> castInElementsConections;
            GetCastIn(elements, mainElement, out castInElements, out castInElementsConections, mt, view);
            // Both lists go through the two-sided call, so a list that GetCastIn emptied still
            // takes part and yields whatever the manager returns for no items.
            var postMain = man.CastInDimensionHeightBothSides(castInElements, searchDirection, leftLine, rightLine, dt);
            var postConections = man.CastInDimensionHeightBothSides(castInElementsConections, searchDirection, leftLine, rightLine, dt);

            return new DimensionsPair(new DimensionsPair(postMain, postConections), new DimensionsPair());  //We add the empty, because we are dimension based in bottom left to top, in all the rest we can have the values in top and bottom
        }

        // Main assembly
        private DimensionsPair HostedMassesHeight(CopiedGeometryHelper h, ViewSection view, 
                                                                                    List<Element> elements,
                                                                                    Element mainElement,
                                                                                    Transform mainElementTransform,
                                                                                    XYZ searchDirection,
                                                                                    List<PlanarFace> allFacesByDirection,
                                                                                    DimensionType dt,
                                                                                    Line leftLine,
                                                                                    Line rightLine,
                                                                                    List<FaceAndReference> priorityTopBottom,
                                                                                    PositionVectors pv,
                                                                                    VisibilityFilter visibilityFilterSteel,
                                                                                    VisibilityFilter visibilityFilterConcrete,
                                                                                    bool  addToEnd = true,
                                                                                    bool measureLeft = true)
        {
            // Only host objects, such as walls and floors, can carry sweeps and slab edges; any
            // other main element gets an empty pair.
            if (mainElement is HostObject)
            {
                // Uses the concrete visibility filter and sets the hosted and concrete flags,
                // because sweeps and slab edges are treated as concrete masses.
                CastInDimensionManager man = new CastInDimensionManager(view, mainElement, priorityTopBottom,
                                                           mainElementTransform, pv, visibilityFilterConcrete, _config.Settings, h, this._ec.planes);
                man.ANALYZE_HOSTED = true;
                man.IS_CONCRETE = true;
                // Sweeps come from the host itself and are limited to what HostUtils finds for
                // this view, not taken from the element list.
                List<Element> sweeps = TelvaVia.ElementUtils.HostUtils.GetSweeps(mainElement as HostObject, view);
                DimensionsPair posMass = man.SweepHeight(sweeps, searchDirection, leftLine, rightLine, dt);
                // Slab edges are taken from the assembly's element list instead, by type, and they
                // reuse the sweeps variable.
                sweeps = elements.FindAll(x => x is SlabEdge);
                if (sweeps.Count > 0)
                {
                    // A separate manager measures the slab edges, so their string is built apart
                    // from the sweep string.
                    DimensionsPair secondaryMass = new CastInDimensionManager(view, mainElement, priorityTopBottom,
                                                               mainElementTransform, pv, visibilityFilterConcrete, _config.Settings, h, this._ec.planes)
                    {
                        ANALYZE_HOSTED = true,
                        IS_CONCRETE = true
                    }
                        .SweepHeight(sweeps, searchDirection, leftLine, rightLine, dt);
                    // When slab edges exist, the result nests the sweep pair with the slab edge
                    // pair; otherwise only the sweep pair is returned.
                    posMass = new DimensionsPair(posMass, secondaryMass);
                }

                return posMass;
            }
            else
            {
                // Non-host main elements have no hosted masses to measure.
                return new DimensionsPair();
            }
        }
        // Main assembly
        private DimensionsPair HostedSolidHeight(CopiedGeometryHelper h, ViewSection view, List<Element> elements,
                                                                                    Element mainElement,
                                                                                    Transform mainElementTransform,
                                                                                    XYZ searchDirection,
                                                                                    DimensionType dt,
                                                                                    List<FaceAndReference> mainElementStartEnd,
                                                                                    Line topLine,
                                                                                    Line bottomLine,

                                                                                    PositionVectors pv,
                                                                                    VisibilityFilter visibilityFilterSteel,
                                                                                    VisibilityFilter visibilityFilterConcrete)
        {
            // Stays empty unless front cutting planes with at least one cut-out solid exist and
            // the measurement finishes without throwing.
            DimensionsPair pos = new DimensionsPair();
            try
            {
                // Checks each step of the chain for null and requires at least one cut-out solid,
                // so a main element without cuts produces no string.
                if (this._cp.FrontCuttingPlanes != null && this._cp.FrontCuttingPlanes.CutOutSolids != null && this._cp.FrontCuttingPlanes.CutOutSolids.Count > 0)
                {
                    CastInDimensionManager man = new CastInDimensionManager(view, mainElement, mainElementStartEnd,
                                                               mainElementTransform, pv, visibilityFilterConcrete, _config.Settings, h, this._ec.planes)
                    {
                        ANALYZE_HOSTED = true,
                        IS_CONCRETE = true
                    };
                    // The guard checks CutOutSolids, but the measurement runs on
                    // CutOutSolidsFaces, both taken from the same front cutting planes.
                    pos = man
                        .CutedSolidHeight(this._cp.FrontCuttingPlanes.CutOutSolidsFaces,
                        searchDirection, topLine, bottomLine, dt, true, mainElementStartEnd);
                }
            }
            catch
            {
            }
            return pos;
        }

        private DimensionsPair GridHeight(CopiedGeometryHelper h, ViewSection view, Element mainElement,
                                                            Transform mainElementTransform,
                                                            XYZ searchDirection,
                                                            DimensionType dt,
                                                            List<FaceAndReference> mainElementStartEnd,
                                                            Line topLine,
                                                            Line bottomLine,
                                                            PositionVectors pv)
        {
            // Returned only if building the manager or measuring throws; normally the manager's
            // result is returned directly from the try block.
            DimensionsPair pos = new DimensionsPair();
            try
            {

                // A new, empty VisibilityFilter and two false flags are used, because grids are
                // measured without the hosted or concrete analysis.
                CastInDimensionManager man = new CastInDimensionManager(view, mainElement, mainElementStartEnd,
                                                           mainElementTransform, pv, new VisibilityFilter(), _config.Settings, h, this._ec.planes, false, false);

                return man.GridHeight(searchDirection, topLine, bottomLine, dt, mainElementStartEnd);
            }
            catch
            {
            }
            return pos;
        }

        /// <summary>
        /// Height from the gravity point of the given elements, measured between topLine and
        /// bottomLine along searchDirection.
        /// </summary>
        private DimensionsPair GravityPointHeight(CopiedGeometryHelper h, ViewSection view, List<Element> elements,
                                                                                    Element mainElement,
                                                                                    Transform mainElementTransform,
                                                                                    XYZ searchDirection,
                                                                                    DimensionType dt,
                                                                                    List<FaceAndReference> mainElementStartEnd,
                                                                                    Line topLine,
                                                                                    Line bottomLine,
                                                                                    PositionVectors pv)

        {
            // An exception anywhere in building or measuring makes the method return this empty
            // pair, so a failure shows up as a missing string.
            DimensionsPair pos = new DimensionsPair();
            try
            {

                // Same manager setup as GridHeight; only the measuring call is different.
                CastInDimensionManager man = new CastInDimensionManager(view, mainElement, mainElementStartEnd,
                                                           mainElementTransform, pv, new VisibilityFilter(), _config.Settings, h, this._ec.planes, false, false);

                return man.GravityPointHeight(elements, searchDirection, topLine, bottomLine, dt, mainElementStartEnd);
            }
            catch { }
            return pos;
        }


        /// <summary>
        /// Width counterpart of GravityPointHeight; it uses the constructor overload that takes an
        /// extra true right after pv.
        /// </summary>
        private DimensionsPair GravityPointWidth(CopiedGeometryHelper h, ViewSection view, List<Element> elements,
                                                                                    Element mainElement,
                                                                                    Transform mainElementTransform,
                                                                                    XYZ searchDirection,
                                                                                    DimensionType dt,
                                                                                    List<FaceAndReference> mainElementStartEnd,
                                                                                    Line topLine,
                                                                                    Line bottomLine,
                                                                                    PositionVectors pv)

        {
            DimensionsPair pos = new DimensionsPair();
            try
            {

                // The extra true after pv is what separates the width setup from the height setup;
                // the rest of the arguments are the same.
                CastInDimensionManager man = new CastInDimensionManager(view, mainElement, mainElementStartEnd,
                                                           mainElementTransform, pv, true, new VisibilityFilter(), _config.Settings, h, this._ec.planes, false, false);

                return man.GravityPointWidth(elements, searchDirection, topLine, bottomLine, dt, mainElementStartEnd);
            }
            catch { }
            return pos;
        }

        /// <summary>
        /// Width counterpart of GridHeight, using the same constructor overload as
        /// GravityPointWidth.
        /// </summary>
        private DimensionsPair GridWidth(CopiedGeometryHelper h, ViewSection view, Element mainElement,
                                                            Transform mainElementTransform,
                                                            XYZ searchDirection,
                                                            DimensionType dt,
                                                            List<FaceAndReference> mainElementStartEnd,
                                                            Line topLine,
                                                            Line bottomLine,
                                                            PositionVectors pv)
        {
            // Returned only when building the manager or measuring throws.
            DimensionsPair pos = new DimensionsPair();
            try
            {

                CastInDimensionManager man = new CastInDimensionManager(view, mainElement, mainElementStartEnd,
                                                           mainElementTransform, pv, true, new VisibilityFilter(), _config.Settings, h, this._ec.planes, false, false);

                return man.GridWidth(searchDirection, topLine, bottomLine, dt, mainElementStartEnd);
            }
            catch { }
            return pos;
        }

        /// <summary>
        /// Both out lists are always assigned before any later step can fail, so callers get lists
        /// even if the visibility check throws.
        /// </summary>
        private void GetCastIn(List<Element> elements,
                                                    Element mainElement,
                                                    out List<FamilyInstance> castInElements,
            out List<FamilyInstance> castInElementsConections,
                                                    StructuralMaterialType materialFilter, View viewToDimension)
        {
            // Framing and connection items are split into separate lists so they can be measured
            // as separate dimension strings. The main element is left out because the other items
            // are measured against it. The framing cast assumes every framing item is a
            // FamilyInstance; connection items of other types are left out.
            castInElements = elements.FindAll(
                    x => x.Category != null && x.Category.Id.IntegerValue == (int)BuiltInCategory.OST_StructuralFraming
                            && x.Id != mainElement.Id)
                            .Cast<FamilyInstance>().ToList();

            // Built from the same element list as the framing items, with the same rule that the
            // main element is left out.
            castInElementsConections = elements.FindAll(
                x => x.Category != null && x.Category.Id.IntegerValue == (int)BuiltInCategory.OST_StructConnections
                            && x.Id != mainElement.Id)
                            .OfType<FamilyInstance>().ToList();


            // Example: with materialFilter Concrete and the precast option on, items that are
            // Concrete or PrecastConcrete are kept; with Steel, only Steel items are kept. Reading
            // the option requires _settings to have a value.
            if(materialFilter == StructuralMaterialType.Concrete && this._settings.VisibilityConcreteDetails.IncludePrecastConcreateToConreate)
            {
                // We pick the precast objects
                castInElements = castInElements.FindAll(x => x.StructuralMaterialType == materialFilter || x.StructuralMaterialType == StructuralMaterialType.PrecastConcrete);
                castInElementsConections = castInElementsConections.FindAll(x => x.StructuralMaterialType == materialFilter || x.StructuralMaterialType == StructuralMaterialType.PrecastConcrete);
            }
            else
            {
                // An exact material match only, so precast items are dropped whenever the option
                // is off or the filter is not Concrete.
                castInElements = castInElements.FindAll(x => x.StructuralMaterialType == materialFilter);
                castInElementsConections = castInElementsConections.FindAll(x => x.StructuralMaterialType == materialFilter);
            }

            // If a check throws, the lists keep their material-filtered contents, and a list not
            // yet checked is not checked at all.
            try
            {
                // A null view skips the visibility check entirely, leaving both lists filtered
                // only by category and material.
                if(viewToDimension != null)
                {
                    if(castInElements.Count > 0)
                    {
                        // Every item in a list shares one category, so the first item's category
                        // visibility stands for the whole list.
                        if (!castInElements[0].Category.get_Visible(viewToDimension))
                        {
                            // A hidden category empties the whole list, so the caller dimensions
                            // none of these items in this view.
                            castInElements = new List<FamilyInstance>();
                        }
                    }

                    if (castInElementsConections.Count > 0)
                    {
                        // Same check for the connection list, using its own category.
                        if (!castInElementsConections[0].Category.get_Visible(viewToDimension))
                        {
                            // Hiding the connection category drops only the connection items;
                            // framing items keep the result of their own check.
                            castInElementsConections = new List<FamilyInstance>();
                        }
                    }
                }
            }
            catch { }
        }
    }
}
