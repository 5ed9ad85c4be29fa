// Stand-in for the Revit API (Autodesk.Revit.DB.GraphicsStyle).
namespace Autodesk.Revit.DB
{
    public class GraphicsStyle : Element
    {
        /// <summary>The line style's subcategory (its Parent is the Lines category).</summary>
        public Category GraphicsStyleCategory { get; set; }
    }
}
