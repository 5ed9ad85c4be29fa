/*
 * Pairs a Revit line with a reference, keeping a clone of the line when one can be made.
 */
using Autodesk.Revit.DB;

namespace TelvaVia.Revit.SmartAssemblies.TMP.Rebars
{
    public class LineAndReference
    {
        public LineAndReference(Line line, Reference reference)
        {
            L = line;
            R = reference;
            // On a null line, or if cloning throws, L keeps the caller's object.
            if (line != null)
            {
                try
                {
                    L = line.Clone() as Line;
                }
                catch
                {
                    // ignored
                }
            }
        }

        public Line L;
        public Reference R;
    }
}
