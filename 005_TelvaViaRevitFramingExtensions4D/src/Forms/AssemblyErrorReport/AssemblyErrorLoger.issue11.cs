namespace TelvaVia.Revit.FramingExtensions4D.Forms.AssemblyErrorReport
{
    public static partial class AssemblyErrorLoger
    {
        /// <summary>Shows the report (ShowReport) when anything was logged since Init.</summary>
        public static void ShowReportIfHasAnyItems()
        {
            if (Items.Count > 0)
            {
                ShowReport();
            }
        }
    }
}
