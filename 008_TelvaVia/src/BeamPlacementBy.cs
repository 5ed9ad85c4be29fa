/*
 * Defines a two-value choice, Beam or Curve; Beam is the default, being zero.
 */
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;

public enum BeamPlacementBy { Beam, Curve }
