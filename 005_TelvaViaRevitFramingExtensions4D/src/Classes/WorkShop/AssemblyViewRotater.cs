namespace TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop
{
    /// <summary>Which way an assembly view is turned: its configuration item says.</summary>
    public static class AssemblyViewRotater
    {
        public static ViewSectionRotation PickRotationType(AssemblyViewConfigItem item, AssemblyViewConfig config)
        {
            return item?.Rotation ?? ViewSectionRotation.None;
        }
    }
}
