using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.Assembly.MainAssembly
{
    /// <summary>An assembly and its copies (assemblies of the same type).</summary>
    public class MainAssemblyAndCopies
    {
        public AssemblyInstance MainAssemblie { get; set; }

        public List<AssemblyInstance> Copies { get; set; } = new List<AssemblyInstance>();
    }
}
