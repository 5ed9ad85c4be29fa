// Stand-in for the Revit API (Autodesk.Revit.DB.Dimension): moving a dimension moves its line and text.
namespace Autodesk.Revit.DB
{
    public partial class Dimension
    {
        internal void MoveBy(XYZ translation)
        {
            if (Curve == null) return;
            Curve = Line.CreateUnbound(Origin + translation, ((Line)Curve).Direction);
            Origin = Origin + translation;
            TextPosition = TextPosition + translation;
        }
    }
}
