using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace TelvaVia.Revit.TrussRT
{
    public partial class Core
    {
        /// <summary>
        /// Family name prefix of the 3D grid families; any type of such a family is a 3D grid.
        /// </summary>
        public const string FAMILY_GRID_LEFTPART = "TT_3DGrid";

        /// <summary>
        /// Family name prefix of the truss families.
        /// </summary>
        public const string FAMILY_TRUSS_LEFTPART = "TT_Truss";

        /// <summary>
        /// The framer that gathers the two beams drawn by pick line; BeamByPickLineTrigger frames them.
        /// </summary>
        public static TwoBeamsFramer TwoBeamsFramerSingleton;

        public UIApplication uiApp;
        public string message;
        public ElementSet elements;
        public string action;
        public Result Result = Result.Succeeded;

        private UIDocument uiDoc => uiApp.ActiveUIDocument;
        private Document doc => uiApp.ActiveUIDocument.Document;

        /// <summary>
        /// Runs the handler of the action the command set. Esc during a pick cancels the command; any other
        /// error fails it with its text.
        /// </summary>
        public void Start()
        {
            try
            {
                switch (action)
                {
                    case "Attach3DGridToRoof": Attach3DGridToRoof(); break;
                    case "AutoCopyOnlyTwoTruss": AutoCopyTruss(2); break;
                    case "AutoCopyTruss": AutoCopyTruss(int.MaxValue); break;
                    case "CalculateTrussVolume": CalculateTrussVolume(); break;
                    case "CopyTruss": CopyTruss(); break;
                    case "CutTrussEndsB": CutTrussEnds(); break;
                    case "DeleteTrussesByGrid": DeleteTrussesByGrid(); break;
                    case "FrameTwoBeamsB": FrameTwoBeams(); break;
                    case "GenerateTrussesB": Modify3DGrid(true, ""); break;
                    case "Insert3DGridB": Insert3DGrid(); break;
                    case "Insert3DGridByLine": Insert3DGridByLine(false); break;
                    case "InsertTruss": InsertTruss(false); break;
                    case "InsertTrussWithCopy": InsertTruss(true); break;
                    case "InsertValleyGridB": Insert3DGridByLine(true); break;
                    case "LoadTrussTypes": LoadTrussTypes(); break;
                    case "Modify3DGridB": Modify3DGrid(false, ""); break;
                    case "ModifyTruss": ModifyTruss(); break;
                    case "SelectTrussesByGrid": SelectTrussesByGrid(); break;
                    case "SelectTrussesByTruss": SelectTrussesByTruss(false); break;
                    case "SelectTrussesByTrussGroup": SelectTrussesByTruss(true); break;
                    case "SortTrusses": SortTrusses(); break;
                    default: Fail("Unknown action: " + action); break;
                }
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                Result = Result.Cancelled;
            }
            catch (Exception ex)
            {
                Fail(ex.Message);
            }
        }

        private void Fail(string text)
        {
            message = text;
            Result = Result.Failed;
        }

        private void InTransaction(string name, Action work)
        {
            using (var t = new Transaction(doc, name))
            {
                t.Start();
                work();
                t.Commit();
            }
        }
    }
}
