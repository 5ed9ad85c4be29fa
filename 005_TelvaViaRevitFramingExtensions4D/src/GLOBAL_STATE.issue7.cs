using Autodesk.Revit.DB.Structure;
using TelvaVia.Revit.FramingExtensions4D.Classes.Utils;

namespace TelvaVia.Revit.FramingExtensions4D
{
    public static partial class GLOBAL_STATE
    {
        public static bool IsConcreteTool()
        {
            return TOOL_MATERIAL == StructuralMaterialType.Concrete;
        }

        public static bool IsRoof()
        {
            return FRAME_HOST_TYPE == FrameHostType.RoofFrame;
        }

        /// <summary>The word for the kind of host the running tool frames ("Wall", "Floor", "Roof"); the wall tool's Void counts as a wall.</summary>
        public static string GetFrameHostString()
        {
            switch (FRAME_HOST_TYPE)
            {
                case FrameHostType.Void:
                case FrameHostType.WallFrame:
                    return FramingLocalizationUtils.GetString("globalCaptionWall", "Wall");
                case FrameHostType.FloorFrame:
                    return FramingLocalizationUtils.GetString("globalCaptionFloor", "Floor");
                case FrameHostType.RoofFrame:
                    return FramingLocalizationUtils.GetString("globalCaptionRoof", "Roof");
                default:
                    return "";
            }
        }
    }
}
