// Stand-in for the Revit API (Autodesk.Revit.DB.DimensionType): the type of a dimension.
namespace Autodesk.Revit.DB
{
    public enum DimensionStyleType { Linear, Angular, Radial, ArcLength, SpotElevation, SpotCoordinate, SpotSlope, Diameter, AlignmentStationLabel, LinearFixed }

    public partial class DimensionType : ElementType
    {
        public DimensionType() { Category = Category.Of(BuiltInCategory.OST_Dimensions); }
        public DimensionStyleType StyleType { get; set; } = DimensionStyleType.Linear;
    }
}
