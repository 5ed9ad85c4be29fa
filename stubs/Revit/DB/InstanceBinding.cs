// Stand-in for the Revit API (Autodesk.Revit.DB.InstanceBinding).
namespace Autodesk.Revit.DB
{
    public class InstanceBinding : ElementBinding { public InstanceBinding(CategorySet categories) : base(categories) { } }
}
