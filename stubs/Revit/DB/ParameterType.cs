// Stand-in for the Revit API (Autodesk.Revit.DB.ParameterType).
namespace Autodesk.Revit.DB
{
    public enum ParameterType { Invalid, Text, Integer, Number, Length, Area, Volume, Angle, URL, Material, YesNo, FamilyType, Image, MultilineText }
}
