// Stand-in for the Revit API (Autodesk.Revit.DB.ExtensibleStorage.ContainerType).
namespace Autodesk.Revit.DB.ExtensibleStorage
{
    public enum ContainerType { Simple, Array, Map }
}
