/*
 * Draws the image of one bar made by an area or path reinforcement by passing its centerline
 * curves and its normal to the base class's Draw. Instances come only from Create, since the
 * constructor is private.
 */
using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

namespace TelvaVia.WorkshopDrawings.Image
{
    /// <summary>
    /// Images of bars made by an area or path reinforcement.
    /// </summary>
    public class RebarInSystemImageGenerator : RebarImageGenerator
    {
        private RebarInSystemImageGenerator(Func<double, string> lengthToText, Document doc, string folder, RebarImageOptions options)
            : base(lengthToText, doc, folder, options)
        {
        }

        public new static RebarInSystemImageGenerator Create(Func<double, string> lengthToText, Document doc, string folder, RebarImageOptions options)
        {
            return new RebarInSystemImageGenerator(lengthToText, doc, folder, options);
        }

        public string Generate(RebarInSystem rebar)
        {
            // Takes the centerline of bar position 0 with hooks and bend radii left out and only
            // planar curves kept, so the drawing shows one bar's plain segments in the plane given
            // by rebar.Normal.
            return Draw(rebar, rebar.GetCenterlineCurves(false, true, true, MultiplanarOption.IncludeOnlyPlanarCurves, 0), rebar.Normal);
        }
    }
}
