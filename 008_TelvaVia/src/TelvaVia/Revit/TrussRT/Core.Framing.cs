using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using TelvaVia.ElementUtils;

namespace TelvaVia.Revit.TrussRT
{
    public partial class Core
    {
        /// <summary>
        /// Frames two beams into a truss: two selected beams are framed at once (the higher one is the top);
        /// otherwise the user draws the top beam and then the bottom beam by pick line, and BeamByPickLineTrigger
        /// frames them when the second one is added.
        /// </summary>
        void FrameTwoBeams()
        {
            var beams = SelectionUtils.GetSelectionElements(uiDoc).OfType<FamilyInstance>()
                .Where(e => e.Category?.Id.IntegerValue == (int)BuiltInCategory.OST_StructuralFraming && e.Location is LocationCurve).ToList();
            if (beams.Count == 2)
            {
                var ordered = beams.OrderByDescending(b => ((LocationCurve)b.Location).Curve.Evaluate(0.5, true).Z).ToList();
                var framer = new TwoBeamsFramer(uiApp, BeamPlacementBy.Beam);
                int created = 0;
                InTransaction("Frame two beams", () =>
                {
                    created = framer.FrameTwoBeamsCreate(ordered[0], ordered[1]).Count;
                    doc.DeleteElement(ordered[0]);
                    doc.DeleteElement(ordered[1]);
                });
                message = "Beams " + ordered[0].Id + " and " + ordered[1].Id + " framed with " + created + " members.";
                return;
            }

            TwoBeamsFramerSingleton = new TwoBeamsFramer(uiApp, BeamPlacementBy.Curve);
            BeamByPickLineTrigger.RegisterUpdater(uiApp.ActiveAddInId, uiApp);
            message = "Draw the top beam, then the bottom beam, by pick line.";
            TaskDialog.Show("Frame two beams", message);
            uiApp.PostCommand(RevitCommandId.LookupPostableCommandId(PostableCommand.Beam));
        }
    }
}
