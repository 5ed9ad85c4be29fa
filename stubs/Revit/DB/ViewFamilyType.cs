// Stand-in for the Revit API (Autodesk.Revit.DB.ViewFamilyType).
namespace Autodesk.Revit.DB
{
    public class ViewFamilyType : ElementType
    {
        public ViewFamily ViewFamily { get; } = ViewFamily.Section;
    }
}
