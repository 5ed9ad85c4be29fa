// Stand-in for the Revit API (Autodesk.Revit.DB.ParameterSet).
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class ParameterSet : List<Parameter>
    {
        public ParameterSet(IEnumerable<Parameter> items) : base(items) { }
    }
}
