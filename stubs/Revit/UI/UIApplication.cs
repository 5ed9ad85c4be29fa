// Stand-in for the Revit API (Autodesk.Revit.UI.UIApplication).
using System;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI.Selection;
using WindowsInput;
using WindowsInput.Native;

namespace Autodesk.Revit.UI
{
    public class UIApplication
    {
        public UIApplication(Autodesk.Revit.ApplicationServices.Application application) { Application = application; Current = this; }
        /// <summary>Stand-in: Revit's one UIApplication, the one made last; ExternalEvent runs its handlers with it.</summary>
        internal static UIApplication Current { get; private set; }
        public UIApplication(UIDocument document) : this(document.Document.Application ?? new Autodesk.Revit.ApplicationServices.Application()) { ActiveUIDocument = document; }
        public Autodesk.Revit.ApplicationServices.Application Application { get; }
        public UIDocument ActiveUIDocument { get; set; }
        /// <summary>
        /// This is always the empty Guid here, where Revit gives the calling add-in's id.
        /// </summary>
        public AddInId ActiveAddInId { get; } = new AddInId(Guid.Empty);

        /// <summary>
        /// Revit runs a posted command only after the current API call returns, but here it runs at
        /// once, and any command other than Beam does nothing.
        /// </summary>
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
