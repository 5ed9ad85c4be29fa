// Stand-in for the Revit API (Autodesk.Revit.UI.UIApplication.PostCommand). A posted command runs when it
// is posted (Revit runs it as soon as the add-in's command returns). Revit's beam tool, in pick-line mode:
// each picked line becomes a beam of the first structural framing type, in its own transaction, and is left
// selected; the tool ends on Esc or when the picks run out.
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI.Selection;
using WindowsInput;
using WindowsInput.Native;

namespace Autodesk.Revit.UI
{
    public partial class UIApplication
    {
        public void PostCommand(RevitCommandId commandId)
        {
            if (commandId.PostableCommand == PostableCommand.Beam) RunBeamTool();
        }

        private static int Escapes() { lock (KeyboardSimulator.Pressed) return KeyboardSimulator.Pressed.Count(k => k == VirtualKeyCode.ESCAPE); }

        private void RunBeamTool()
        {
            var doc = ActiveUIDocument.Document;
            var symbol = doc.Elements.OfType<FamilySymbol>().FirstOrDefault(s => s.Category?.BuiltInCategory == BuiltInCategory.OST_StructuralFraming);
            var level = doc.ActiveView?.GenLevel ?? doc.Elements.OfType<Level>().OrderBy(l => l.Elevation).FirstOrDefault();
            var escapes = Escapes();
            while (symbol != null && Escapes() == escapes)
            {
                Reference picked;
                try { picked = ActiveUIDocument.Selection.PickObject(ObjectType.Element, "Pick a line"); }
                catch (Autodesk.Revit.Exceptions.OperationCanceledException) { return; }
                var curve = (doc.GetElement(picked).Location as LocationCurve)?.Curve;
                if (curve == null) continue;
                using (var t = new Transaction(doc, "Beam"))
                {
                    t.Start();
                    var beam = doc.Create.NewFamilyInstance(curve, symbol, level, StructuralType.Beam);
                    ActiveUIDocument.Selection.SetElementIds(new[] { beam.Id });
                    t.Commit();
                }
            }
        }
    }
}
