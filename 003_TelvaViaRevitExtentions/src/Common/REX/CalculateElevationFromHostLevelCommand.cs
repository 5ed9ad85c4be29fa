using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;

namespace TelvaVia.Revit.Extentions.Common.REX
{
    /// <summary>
    /// The command that writes elements' elevations from their host level; it creates the shared
    /// parameters it writes from a shared parameter file.
    /// </summary>
    public static class CalculateElevationFromHostLevelCommand
    {
        /// <summary>
        /// Reads the parameter definitions of the shared parameter file (the user's copy when it is
        /// there, else the library's) and binds each one, as an instance or type parameter, to the
        /// categories; returns the names bound.
        /// </summary>
        public static List<string> CreateSharedParameters(Document document, List<Category> categories, string sourceFile, string userFile, BuiltInParameterGroup group, bool isTypeParameters)
        {
            string file = File.Exists(userFile) ? userFile : sourceFile;
            document.Application.SharedParametersFilename = file;
            var definitions = File.ReadAllLines(file)
                .Select(l => l.Split('\t'))
                .Where(p => p.Length > 3 && p[0] == "PARAM")
                .Select(p => new Definition(p[2]) { ParameterType = p[3] == "TEXT" ? ParameterType.Text : ParameterType.Number })
                .ToList();
            var categorySet = new CategorySet();
            foreach (Category category in categories)
            {
                categorySet.Insert(category);
            }
            var bound = new List<string>();
            foreach (Definition definition in definitions)
            {
                Binding binding = isTypeParameters ? (Binding)new TypeBinding(categorySet) : new InstanceBinding(categorySet);
                if (document.ParameterBindings.Insert(definition, binding, group))
                {
                    bound.Add(definition.Name);
                }
            }
            return bound;
        }
    }
}
