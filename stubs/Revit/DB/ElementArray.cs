// Stand-in for the Revit API (Autodesk.Revit.DB.ElementArray).
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class ElementArray : List<Element>
    {
    }
}
