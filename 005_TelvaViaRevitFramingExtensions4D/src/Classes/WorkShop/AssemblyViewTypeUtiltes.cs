using Autodesk.Revit.DB;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop
{
    /// <summary>
    /// Groups the detail view types by the assembly side they are cut from: section A views look
    /// along the front direction (the back detail looks the other way), section B views along the
    /// side direction (the right detail looks the other way), plan details from above or below.
    /// </summary>
    public static class AssemblyViewTypeUtiltes
    {
        public static bool IsDetailSectionA(RevitAssemblyViewType viewType)
        {
            return viewType == RevitAssemblyViewType.LongitudinalSectionDetail
                || viewType == RevitAssemblyViewType.SectionDetailBack;
        }

        public static bool IsDetailSectionB(RevitAssemblyViewType viewType)
        {
            return viewType == RevitAssemblyViewType.TransversSectionDetail
                || viewType == RevitAssemblyViewType.ElevationSectionDetailRight;
        }

        public static bool IsPlanDetail(RevitAssemblyViewType viewType)
        {
            return viewType == RevitAssemblyViewType.ElevationOrthoBottomPlan;
        }

        /// <summary>The side of the assembly a view of the type is made from: the one the update checks its group's frame against.</summary>
        public static AssemblyDetailViewOrientation GetDetailViewOrientation(RevitAssemblyViewType viewType)
        {
            switch (viewType)
            {
                case RevitAssemblyViewType.ElevationBack: case RevitAssemblyViewType.SectionDetailBack:
                    return AssemblyDetailViewOrientation.ElevationBack;
                case RevitAssemblyViewType.Top: case RevitAssemblyViewType.TopElevation: case RevitAssemblyViewType.TopView: case RevitAssemblyViewType.LongLevationTop:
                case RevitAssemblyViewType.PlanUp: case RevitAssemblyViewType.PlanRightedDown:
                    return AssemblyDetailViewOrientation.ElevationTop;
                case RevitAssemblyViewType.Bottom: case RevitAssemblyViewType.ElevationOrthoBottomPlan:
                    return AssemblyDetailViewOrientation.ElevationBottom;
                case RevitAssemblyViewType.ElevationLeft: case RevitAssemblyViewType.ElevationLeftSide: case RevitAssemblyViewType.SideElevation:
                case RevitAssemblyViewType.SideOrLeft: case RevitAssemblyViewType.Transvers: case RevitAssemblyViewType.LongLevationTransvers:
                case RevitAssemblyViewType.ElevationSectionDetailRight:
                    return AssemblyDetailViewOrientation.ElevationLeft;
                case RevitAssemblyViewType.ElevationRightedRight: case RevitAssemblyViewType.ElevationRightSide: case RevitAssemblyViewType.TransversTop:
                    return AssemblyDetailViewOrientation.ElevationRight;
            }
            return IsDetailSectionA(viewType) ? AssemblyDetailViewOrientation.DetailSectionA
                : IsDetailSectionB(viewType) ? AssemblyDetailViewOrientation.DetailSectionB : AssemblyDetailViewOrientation.ElevationFront;
        }
    }
}
