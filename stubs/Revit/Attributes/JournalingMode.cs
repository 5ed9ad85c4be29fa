// Stand-in for the Revit API (Autodesk.Revit.Attributes.JournalingMode).
namespace Autodesk.Revit.Attributes
{
    public enum JournalingMode { UsingCommandData, NoCommandData }
}
