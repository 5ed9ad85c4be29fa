using Autodesk.Revit.DB;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.Utils
{
    /// <summary>The transaction a long-running tool keeps open, for helpers that are not handed one.</summary>
    public static class GlobalTransaction
    {
        public static Transaction Transaction { get; set; }
    }
}
