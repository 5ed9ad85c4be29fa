using System.Linq;
using Autodesk.Revit.DB;
using TelvaVia.Revit.FramingExtensions4D.Classes.Services.Search;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.DataClasses
{
    /// <summary>
    /// What a framing member (stud) knows of its place in the frame: the opening it frames, named in
    /// OpeningParameter by the opening's Uid.
    /// </summary>
    public static class StudInfo
    {
        public const string OpeningParameter = "TelvaVia Opening Of Frame";

        /// <summary>True when the stud names an opening that its host's frame holds.</summary>
        public static bool StudInfoHasOpeningData(Element stud)
        {
            string openingUid = stud?.LookupParameter(OpeningParameter)?.AsString();
            if (string.IsNullOrWhiteSpace(openingUid))
            {
                return false;
            }
            TotalFrame frame = ExtractFrameRelatedDataFromElement.GetFrameFromStud(stud, null);
            return frame != null && frame.Openings.Any(o => o.Uid == openingUid);
        }
    }
}
