// Stand-in for the Revit API (Autodesk.Revit.DB.FamilyParameterSet).
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class FamilyParameterSet : List<FamilyParameter>
    {
    }
}
