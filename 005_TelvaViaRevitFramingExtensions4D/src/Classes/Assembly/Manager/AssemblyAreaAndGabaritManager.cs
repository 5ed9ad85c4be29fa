/*
 * Measures the assembly along its own axes from its elements' bounding-box corners and passes each
 * result to Set.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using TelvaVia.ElementUtils;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.Assembly.Manager
{
    /// <summary>
    /// Writes an assembly's overall size (gabarit) along its own axes, and the area of its front
    /// (length by height), to its shared parameters, where the assembly has them.
    /// </summary>
    public static class AssemblyAreaAndGabaritManager
    {
        public static void SetAreaAndGabarit(AssemblyInstance assembly)
        {
            // The inverse carries model points into the assembly frame, so the extents follow the
            // assembly's axes rather than the model's.
            Transform toAssembly = assembly.GetTransform().Inverse;
            // Each box is aligned to the model axes, so all eight corners are taken, because after
            // rotation any of them can be an extreme.
            List<XYZ> corners = AssemblyUtils.GetAllAssemblyElements(assembly)
                .Select(e => e.get_BoundingBox(null)).Where(b => b != null)
                .SelectMany(b => from x in new[] { b.Min.X, b.Max.X } from y in new[] { b.Min.Y, b.Max.Y } from z in new[] { b.Min.Z, b.Max.Z } select new XYZ(x, y, z))
                .Select(p => toAssembly.OfPoint(p)).ToList();
            // With no boxes nothing is written, and the parameters keep their old values.
            if (corners.Count == 0)
            {
                return;
            }
            double length = corners.Max(p => p.X) - corners.Min(p => p.X);
            double width = corners.Max(p => p.Y) - corners.Min(p => p.Y);
            double height = corners.Max(p => p.Z) - corners.Min(p => p.Z);
            Set(assembly, "Assembly Length", length);
            Set(assembly, "Assembly Width", width);
            Set(assembly, "Assembly Height", height);
            // Area is length times height, without width: a span of 2 in X and 3 in Z gives 6.
            Set(assembly, "Assembly Area", length * height);
        }

        private static void Set(Element element, string name, double value)
        {
            Parameter parameter = element.LookupParameter(name);
            // A missing or read-only parameter is skipped without notice.
            if (parameter != null && !parameter.IsReadOnly)
            {
                parameter.Set(value);
            }
        }
    }
}
