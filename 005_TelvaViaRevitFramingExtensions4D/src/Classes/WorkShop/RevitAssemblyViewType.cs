namespace TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop
{
    /// <summary>
    /// The role of a view of an assembly (which side it looks at, section or detail, sheet lists).
    /// </summary>
    public enum RevitAssemblyViewType
    {
        Nothing,
        Not_selected,
        ElevationFront,
        ElevationBack,
        ElevationLeft,
        ElevationLeftSide,
        ElevationRightSide,
        ElevationRightedFront,
        ElevationRightedRight,
        ElevationOrthoBottomPlan,
        ElevationSectionDetailRight,
        PlanUp,
        PlanRightedDown,
        Top,
        Bottom,
        TopView,
        TopElevation,
        FrontElevation,
        SideElevation,
        FrontOrRight,
        SideOrLeft,
        LongLevation,
        LongLevationTop,
        LongLevationTransvers,
        Transvers,
        TransversTop,
        TransversSectionDetail,
        LongitudinalSectionDetail,
        SectionDetailBack,
        Detail,
        FreeDetail,
        Aisometric,
        CopiedView3D,
        Part,
        Schedule,
        ListOfAssemblies,
    }
}
