/*
 * Declares a parsed sheet element. It adds three settable parts to IParsedElement: a profile
 * contour built from vectors, corner points bounded by a frame, and its cuts.
 */
using System.Collections.Generic;

using TelvaVia.GeometryAnalyzer.GeometryParsers.BeamParsers.Interfaces;
using TelvaVia.GeometryAnalyzer.GeometryParsers.CutParsing.CutTypes;
using TelvaVia.GeometryAnalyzer.Models;
using TelvaVia.GeometryAnalyzer.ValueObjects;


namespace TelvaVia.GeometryAnalyzer.GeometryParsers.PartParsers
{
    public interface IParsedSheat : IParsedElement
    {
        ProfileByVectors ProfileContour { get; set; }

        BoundaryPointsByFrame CornerPoints { get; set; }

        /// <summary>
        /// Because this has a setter, callers can replace the whole cut list, not only add to it.
        /// </summary>
        List<ICut> Cuts { get; set; }
        
    }
}
