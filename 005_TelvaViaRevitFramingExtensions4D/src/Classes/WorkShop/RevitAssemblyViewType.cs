namespace TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop
{
    /// <summary>
    /// The kind of an assembly view: which side of the assembly it shows, or which detail,
    /// section, schedule or list it is.
    /// </summary>
    public enum RevitAssemblyViewType
    {
        Nothing,
        Not_selected,

        TopView,
        Aisometric,
        CopiedView3D,
        Schedule,
        Part,
        ListOfAssemblies,

        PlanUp,
        PlanRightedDown,
        ElevationOrthoBottomPlan,
        Top,
        Bottom,
        TopElevation,

        ElevationFront,
        ElevationBack,
        ElevationRightedFront,
        FrontElevation,
        FrontOrRight,
        LongLevation,
        LongLevationTop,
        LongLevationTransvers,

        ElevationLeft,
        ElevationRightedRight,
        ElevationLeftSide,
        ElevationRightSide,
        SideElevation,
        SideOrLeft,
        Transvers,
        TransversTop,

        LongitudinalSectionDetail,
        SectionDetailBack,
        TransversSectionDetail,
        ElevationSectionDetailRight,
        Detail,
        FreeDetail,
    }
}
