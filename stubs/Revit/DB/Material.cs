// Stand-in for the Revit API (Autodesk.Revit.DB.Material, Element.GetMaterialIds, Wall): materials are
// elements of the model; an element's material is its structural material or material parameter (or its
// type's), and the faces of its box solid carry it.
namespace Autodesk.Revit.DB
{
    public class Material : Element
    {
    }
}
