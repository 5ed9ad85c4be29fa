// Stand-in for the Revit API (Autodesk.Revit.DB enums). The numbers the project compares with keep
// Revit's values (walls -2000011, floors -2000032, roofs -2000035, columns -2000100, generic models
// -2000151, parts -2000269, structural foundations -2001300, framing -2001320, structural columns -2001330).
namespace Autodesk.Revit.DB
{
    public enum BuiltInCategory
    {
        INVALID = -1,
        OST_Walls = -2000011,
        OST_Windows = -2000014,
        OST_Doors = -2000023,
        OST_Floors = -2000032,
        OST_Roofs = -2000035,
        OST_Columns = -2000100,
        OST_GenericModel = -2000151,
        OST_Parts = -2000269,
        OST_Assemblies = -2000267,
        OST_TitleBlocks = -2000280,
        OST_StructuralFoundation = -2001300,
        OST_StructuralFraming = -2001320,
        OST_StructuralColumns = -2001330,
        OST_StructuralTruss = -2001336,
        OST_StructConnections = -2001314,
        OST_Rebar = -2009000,
        OST_AreaRein = -2009003,
        OST_PathRein = -2009009,
        OST_Coupler = -2009031,
        OST_DetailComponents = -2002000,
        OST_Lines = -2000051,
        OST_Dimensions = -2000260,
        OST_TextNotes = -2000300,
        OST_Views = -2000279,
        OST_Sheets = -2003100,
        OST_Rooms = -2000160,
        OST_MEPSpaces = -2003600,
        OST_MultiCategoryTags = -2700031,
        OST_StructuralFramingTags = -2005015,
        OST_StructuralColumnTags = -2005018,
        OST_GenericModelTags = -2005004,
        OST_WallTags = -2000222,
        OST_PartTags = -2000270,
        OST_AssemblyTags = -2000268,
        OST_DetailComponentTags = -2002001,
        OST_Materials = -2000700,
    }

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

    public enum StorageType { None, Integer, Double, String, ElementId }
}
