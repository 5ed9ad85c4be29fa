namespace TelvaVia.Revit.FramingExtensions4D
{
    public static partial class GLOBAL_PARAMETERS
    {
        /// <summary>A member whose parameter of this name is on (Yes) is taken out of its assembly when the assembly is updated.</summary>
        public const string EXCLUDE_FROM_ASSEMBLY_IF_PARAMETER_TRUE = "Exclude From Assembly";
    }
}
