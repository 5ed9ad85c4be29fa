// Stand-in for the Revit API (Autodesk.Revit.DB.BuiltInParameter).
namespace Autodesk.Revit.DB
{
    /// <summary>
    /// Holds only a handful of Revit's many built-in parameters.
    /// </summary>
    public enum BuiltInParameter
    {
        INVALID = -1,
        ALL_MODEL_MARK = -1001203,
        ELEM_FAMILY_PARAM = -1002052,
        ELEM_TYPE_PARAM = -1002051,
        ELEM_CATEGORY_PARAM = -1140362,
        DIM_DISPLAY_EQ = -1006301,
        REBAR_BAR_DIAMETER = -1018300,
        REBAR_IS_SET_ON_FULL_SPAN_BOTTOM = -1018301,
        REBAR_IS_SET_ON_FULL_SPAN_TOP = -1018302,
        HOST_VOLUME_COMPUTED = -1012806,
        MATERIAL_ID_PARAM = -1001600,
        STRUCTURAL_MATERIAL_PARAM = -1001601,
        ID_PARAM = -1002200,
    }
}
