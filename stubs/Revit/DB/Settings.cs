// Stand-in for the Revit API (Autodesk.Revit.DB.Settings).
namespace Autodesk.Revit.DB
{
    public class Settings
    {
        public Categories Categories { get; } = new Categories();
    }
}
