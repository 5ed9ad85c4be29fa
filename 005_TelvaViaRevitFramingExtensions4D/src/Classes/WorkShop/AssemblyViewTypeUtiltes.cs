namespace TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop
{
    /// <summary>
    /// Groups of assembly view types: section A looks along the element (cross sections), section
    /// B across it (longitudinal sections), a plan detail looks down on it.
    /// </summary>
    public static class AssemblyViewTypeUtiltes
    {
        public static bool IsDetailSectionA(RevitAssemblyViewType viewType)
        {
            return viewType == RevitAssemblyViewType.TransversSectionDetail ||
                   viewType == RevitAssemblyViewType.SectionDetailBack;
        }

        public static bool IsDetailSectionB(RevitAssemblyViewType viewType)
        {
            return viewType == RevitAssemblyViewType.LongitudinalSectionDetail ||
                   viewType == RevitAssemblyViewType.ElevationSectionDetailRight;
        }

        public static bool IsPlanDetail(RevitAssemblyViewType viewType)
        {
            return viewType == RevitAssemblyViewType.Detail;
        }
    }
}
