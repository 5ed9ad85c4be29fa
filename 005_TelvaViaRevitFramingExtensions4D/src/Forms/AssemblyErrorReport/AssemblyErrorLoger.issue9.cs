namespace TelvaVia.Revit.FramingExtensions4D.Forms.AssemblyErrorReport
{
    public static partial class AssemblyErrorLoger
    {
        /// <summary>The workshop drawing configuration (SDC) the current assembly is updated with.</summary>
        public static string CurrentSDCName { get; private set; } = "";

        public static void InitCurrentSDCName(string name)
        {
            CurrentSDCName = name ?? "";
        }
    }
}
