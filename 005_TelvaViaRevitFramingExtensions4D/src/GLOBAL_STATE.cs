using Autodesk.Revit.DB.Structure;

namespace TelvaVia.Revit.FramingExtensions4D
{
    /// <summary>
    /// Which framing tool runs: the kind of host it frames and the material of its members.
    /// </summary>
    public static partial class GLOBAL_STATE
    {
        public static FrameHostType FRAME_HOST_TYPE { get; set; } = FrameHostType.Void;

        public static StructuralMaterialType TOOL_MATERIAL { get; set; } = StructuralMaterialType.Wood;

        public static bool IsSteelTool()
        {
            return TOOL_MATERIAL == StructuralMaterialType.Steel;
        }
    }
}
