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
    }
}
