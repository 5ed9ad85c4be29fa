using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using TelvaVia.ElementUtils;
using TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig;
using TelvaVia.Utilities;

namespace TelvaVia.Revit.SmartAssemblies.SmartDimensions
{
    /// <summary>Splitting a dimension string into its runs of equal segments.</summary>
    public static class SplitDimensionOnEqualitySettings
    {
        /// <summary>
        /// The runs of equal, non-zero segments of the string, each as the references it goes
        /// through; neighbouring runs share their boundary reference.
        /// </summary>
        public static List<ReferenceArray> GetEqualSegments(Dimension dimension)
        {
            var runs = new List<ReferenceArray>();
            if (dimension == null || dimension.NumberOfSegments < 2) return runs;
            ReferenceArray run = null;
            double runValue = 0;
            for (int i = 0; i < dimension.NumberOfSegments; i++)
            {
                double value = dimension.Segments[i].Value ?? 0;
                if (value.IsDoublesEqual(0.0)) continue;
                if (run == null || !value.IsDoublesEqual(runValue))
                {
                    run = new ReferenceArray();
                    run.Append(dimension.References.get_Item(i));
                    runs.Add(run);
                    runValue = value;
                }
                run.Append(dimension.References.get_Item(i + 1));
            }
            return runs;
        }

        /// <summary>
        /// Each string that has a run of at least the minimum number of equal segments is replaced
        /// by one dimension per such run and one for the rest of its references. Returns the
        /// dimensions made.
        /// </summary>
        public static List<Dimension> SplitByEquality(List<Dimension> dimensions, View view, SplitOnEqualitySettings settings)
        {
            var result = new List<Dimension>();
            foreach (Dimension dimension in dimensions.Where(x => x?.Curve is Line))
            {
                List<ReferenceArray> runs = GetEqualSegments(dimension);
                if (!runs.Any(x => x.Size - 1 >= settings.MinimumNumberOfEqualSegmentsToSplit)) continue;
                var line = (Line)dimension.Curve;
                var rest = new ReferenceArray();
                foreach (ReferenceArray run in runs)
                {
                    if (run.Size - 1 >= settings.MinimumNumberOfEqualSegmentsToSplit)
                    {
                        result.Add(view.Document.Create.NewDimension(view, line, run, dimension.DimensionType));
                        continue;
                    }
                    foreach (Reference reference in run)
                        if (!rest.Cast<Reference>().Contains(reference)) rest.Append(reference);
                }
                if (rest.Size > 1)
                    result.Add(view.Document.Create.NewDimension(view, line, rest, dimension.DimensionType));
                view.Document.Delete(dimension.Id);
            }
            return result;
        }
    }
}
