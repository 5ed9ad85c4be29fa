/*
 * xUnit tests for the generated truss family parameters and formulas, and for the create, update
 * and disassemble steps of truss assemblies. xUnit builds a new instance for each test, so each
 * test gets its own temporary root folder and its own saved copy of the static top-chord offsets
 * flag. The constructor points the configuration root at that folder and empties the queued
 * message box answers. Dispose puts the flag back and deletes the folder. FamilyDoc and Formula
 * serve the parameter tests, while TwoTrusses, Assemblies and Run build and inspect the documents
 * that the assembly commands act on.
 */
using System;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using TelvaVia.Truss.AssemblyTT.RT.FamilyGen.Parameters;
using Xunit;
using Autodesk.Revit.UI;
using Ac.ProgressBar;
using Pribedex.Controls;
using TelvaVia.Revit.FramingExtensions4D.Classes.Utils;
using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop;
using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.ExtendedData;
using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.Managers.xx;
using TelvaVia.Truss.AssemblyTT.RT.Workshop;

namespace TelvaVia.Tests
{
    /// <summary>
    /// Part 009: the truss family's generated parameters and formulas; truss assemblies (create,
    /// update, disassemble).
    /// </summary>
    public class TrussAssemblyTests : IDisposable
    {
        /// <summary>
        /// The flag is static and some tests change it, so its value is read when the instance is
        /// built and written back in Dispose. Without that, a later test would inherit the value
        /// set here.
        /// </summary>
        private readonly bool _withOffsets = TRUSS_FAMILY_GEN_PARAMETERS.UseTopChordFormulasWithOffsets;

        public void Dispose()
        {
            TRUSS_FAMILY_GEN_PARAMETERS.UseTopChordFormulasWithOffsets = _withOffsets;
            // The recursive delete also removes any configuration a test persisted under the root,
            // such as the view configuration written by the sheet test.
            if (Directory.Exists(_root)) Directory.Delete(_root, true);
        }

        /// <summary>
        /// Parameter tests need a document flagged as a family, because the creator works on it
        /// through its FamilyManager.
        /// </summary>
        private static Document FamilyDoc() => new Document { IsFamilyDocument = true };

        /// <summary>
        /// The null-conditional makes an absent parameter give null instead of throwing, so tests
        /// can assert formulas and absences the same way.
        /// </summary>
        private static string Formula(Document doc, string name) => doc.FamilyManager.get_Parameter(name)?.Formula;

        /// <summary>
        /// The counts 3 and 2 show up in the sums: TCH_SUM_L_3 adds three top lengths and
        /// BCH_SUM_L_2 adds two bottom lengths.
        /// </summary>
        [Fact]
        public void CreatesTheChordParametersAndFormulasForTheSegmentCounts()
        {
            var doc = FamilyDoc();
            // Offsets are switched on so that the left and right top-height chain and the VW_HT
            // formulas are generated. Dispose restores the flag.
            TRUSS_FAMILY_GEN_PARAMETERS.UseTopChordFormulasWithOffsets = true;

            TrussFamilyParameterCreator.CreateNeededParameters(doc, 3, 2);

            var fm = doc.FamilyManager;
            var length = fm.get_Parameter("TCH_L_3");
            Assert.Equal(BuiltInParameterGroup.PG_GEOMETRY, length.Group);
            Assert.Equal(ParameterType.Length, length.Definition.ParameterType);
            Assert.Equal(ParameterType.Angle, fm.get_Parameter("BCH_P_2").Definition.ParameterType);
            Assert.Null(fm.get_Parameter("TCH_L_1"));
            Assert.Null(fm.get_Parameter("BCH_L_3"));
            Assert.Equal("TCH_L_1 + TCH_L_2 + TCH_L_3", Formula(doc, "TCH_SUM_L_3"));
            Assert.Equal((BuiltInParameterGroup)(-5000161), fm.get_Parameter("TCH_SUM_L_3").Group);
            Assert.Equal("BCH_L_1 + BCH_L_2", Formula(doc, "BCH_SUM_L_2"));
            // top heights with offsets: the first left height starts the chain, the last right height is fixed
            Assert.Equal("TCH_H_1", Formula(doc, "TCH_H_1L"));
            // Each left height is the previous right height plus that segment's rise: segment 3
            // starts at TCH_H_2R and rises TCH_L_3 times tan(TCH_P_3).
            Assert.Equal("TCH_H_2R + TCH_L_3 * tan(TCH_P_3)", Formula(doc, "TCH_H_3L"));
            Assert.Equal("TCH_H_1L + TCH_O_2", Formula(doc, "TCH_H_3R"));
            // The top web height takes the larger of the two heights at its joint.
            Assert.Equal("if(TCH_H_1 > TCH_H_1R, TCH_H_1, TCH_H_1R)", Formula(doc, "VW_HT_1"));
            Assert.Equal("if(TCH_H_3L > TCH_HR, TCH_H_3L, TCH_HR)", Formula(doc, "VW_HT_3"));
            // bottom heights
            Assert.Equal("if(BCH_Offset_from_Level, BCH_O_2, BCH_H_L_1 - H_D + BCH_O_2) + H_D", Formula(doc, "BCH_H_R_1"));
            // The bottom chain follows the same pattern as the top: the left height of segment 2
            // is the right height of segment 1 plus BCH_L_2 times tan(BCH_P_2).
            Assert.Equal("BCH_H_R_1 + BCH_L_2 * tan(BCH_P_2)", Formula(doc, "BCH_H_L_2"));
            // Unlike VW_HT, the bottom web height picks the smaller of its two heights.
            Assert.Equal("if(BCH_H_L_2 < BCH_HR_1L, BCH_H_L_2, BCH_HR_1L)", Formula(doc, "VW_HB_2"));
        }

        [Fact]
        public void WithoutTopOffsetsOneHeightChainIsMade()
        {
            var doc = FamilyDoc();
            // With offsets off, only one height chain is made, with no offset parameters and no
            // VW_HT heights.
            TRUSS_FAMILY_GEN_PARAMETERS.UseTopChordFormulasWithOffsets = false;

            TrussFamilyParameterCreator.CreateNeededParameters(doc, 3, 2);

            Assert.Equal("TCH_H_1 + TCH_L_2 * tan(TCH_P_2)", Formula(doc, "TCH_H_2"));
            Assert.Null(doc.FamilyManager.get_Parameter("TCH_H_3"));
            Assert.Null(doc.FamilyManager.get_Parameter("TCH_O_1"));
            Assert.Null(doc.FamilyManager.get_Parameter("VW_HT_1"));
        }

        [Fact]
        public void AParameterTheFamilyHasIsReusedNotAddedAgain()
        {
            var doc = FamilyDoc();
            // The parameter is pre-added in PG_DATA. The creator must reuse it, set its formula
            // and leave its group as it is, although newly made sum parameters get a different
            // group in the first test.
            var existing = doc.FamilyManager.AddParameter("TCH_SUM_L_2", BuiltInParameterGroup.PG_DATA, ParameterType.Length, false);

            TrussFamilyParameterCreator.CreateNeededParameters(doc, 2, 2);

            Assert.Single(doc.FamilyManager.Parameters, p => p.Definition.Name == "TCH_SUM_L_2");
            Assert.Same(existing, doc.FamilyManager.get_Parameter("TCH_SUM_L_2"));
            Assert.Equal("TCH_L_1 + TCH_L_2", existing.Formula);
            Assert.Equal(BuiltInParameterGroup.PG_DATA, existing.Group);
        }

        /// <summary>
        /// The "N" format gives 32 hex digits with no hyphens, so each instance gets its own folder
        /// name.
        /// </summary>
        private readonly string _root = Path.Combine(Path.GetTempPath(), "trussassembly-" + Guid.NewGuid().ToString("N"));

        public TrussAssemblyTests()
        {
            // The configuration root is static, so it is pointed at this instance's folder.
            // Commands that read or persist configuration then stay inside a folder that Dispose
            // deletes.
            ConfigurationRepositoryPathUtils.RootFolder = _root;
            // The answer queue is static. Clearing it keeps an answer queued by one test, such as
            // "Cancel", from being used by the next.
            MessageBoxEx.Answers.Clear();
        }

        /// <summary>
        /// Builds two trusses 8 long along X at Z 3, one at Y 0 and one at Y 2. Each has a bounding
        /// box 0.2 deep and 2 high and a computed volume of 0.5. Passing an empty mark2 leaves the
        /// second truss without a mark.
        /// </summary>
        private static (UIApplication app, Element t1, Element t2) TwoTrusses(string mark2 = "T2")
        {
            var doc = new Document();
            Element Truss(string mark, double y)
            {
                var t = doc.AddElement(new Autodesk.Revit.DB.Structure.Truss
                {
                    Location = new LocationCurve(Line.CreateBound(new XYZ(0, y, 3), new XYZ(8, y, 3))),
                    BoundingBox = new BoundingBoxXYZ { Min = new XYZ(0, y - 0.1, 3), Max = new XYZ(8, y + 0.1, 5) },
                });
                t.SetParameter("Mark", mark, BuiltInParameter.ALL_MODEL_MARK);
                t.SetParameter("Volume", 0.5, BuiltInParameter.HOST_VOLUME_COMPUTED);
                return t;
            }
            var t1 = Truss("T1", 0);
            var t2 = Truss(mark2, 2);
            // The UIDocument is wrapped in a UIApplication so the assembly code and the commands
            // can reach ActiveUIDocument and its selection.
            var app = new UIApplication(new UIDocument(doc));
            return (app, t1, t2);
        }

        private static AssemblyInstance[] Assemblies(UIApplication app) => app.ActiveUIDocument.Document.Elements.OfType<AssemblyInstance>().ToArray();

        [Fact]
        public void CreatesOneAssemblyPerSelectedTrussNamedByItsMark()
        {
            var (app, t1, _) = TwoTrusses();
            app.ActiveUIDocument.Selection.SetElementIds(new[] { t1.Id });

            // The assembly is named after the truss's Mark, and after the run no progress display
            // may still be shown.
            Assert.Equal(Autodesk.Revit.UI.Result.Succeeded, Assembly.CreateAssembly(app));

            var assembly = Assert.Single(Assemblies(app));
            Assert.Equal("T1", assembly.Name);
            Assert.Equal(new[] { t1.Id }, assembly.GetMemberIds());
            Assert.False(Progress.IsShown);
        }

        [Fact]
        public void ATrussWithoutMarkIsSkippedWhenSeveralAreCreated()
        {
            var (app, t1, t2) = TwoTrusses("");
            // The unmarked truss is selected first and no answer is queued. The run still
            // succeeds, and only T1 gets an assembly.
            app.ActiveUIDocument.Selection.SetElementIds(new[] { t2.Id, t1.Id });

            Assert.Equal(Autodesk.Revit.UI.Result.Succeeded, Assembly.CreateAssembly(app));

            Assert.Equal(new[] { "T1" }, Assemblies(app).Select(a => a.Name));
        }

        [Fact]
        public void CancellingAtAnEmptyMarkStopsTheRun()
        {
            var (app, t1, t2) = TwoTrusses("");
            app.ActiveUIDocument.Selection.SetElementIds(new[] { t2.Id, t1.Id });
            // A "Cancel" answer is queued for the prompt at the unmarked truss. Because that truss
            // comes first, the run returns Cancelled before T1 gets an assembly.
            MessageBoxEx.Answers.Enqueue("Cancel");

            Assert.Equal(Autodesk.Revit.UI.Result.Cancelled, Assembly.CreateAssembly(app));

            Assert.Empty(Assemblies(app));
        }

        // The commands write in their transactions (the stand-in refuses a change outside one): the new
        // assembly has the parameters the project binds to assemblies, its mass is written at creation
        // and its volume again by the update.
        [Fact]
        public void CreateAndUpdateCommandsWriteTheMassAndVolumeOfTheAssembly()
        {
            var (app, t1, _) = TwoTrusses();
            var doc = app.ActiveUIDocument.Document;
            // Density feeds the mass that is written at creation.
            t1.SetParameter("Density", 2.0);
            var categories = new CategorySet();
            categories.Insert(Category.Of(BuiltInCategory.OST_Assemblies));
            // The two parameters are bound to the Assemblies category inside their own transaction
            // so that the new assembly carries them.
            var setup = new Transaction(doc, "Bind");
            setup.Start();
            foreach (var name in new[] { "Framing Member Volume", "Framing Member Mass" })
                doc.ParameterBindings.Insert(new Definition(name) { ParameterType = ParameterType.Volume }, new InstanceBinding(categories), BuiltInParameterGroup.PG_DATA);
            setup.Commit();
            var data = new ExternalCommandData(app);
            string message = "";
            app.ActiveUIDocument.Selection.SetElementIds(new[] { t1.Id });

            Assert.Equal(Result.Succeeded, new TelvaVia.Truss.AssemblyTT.RT.Commands.CreateTrussAssembly().Execute(data, ref message, new ElementSet()));
            var assembly = Assemblies(app).Single();
            Assert.Equal(0.5, assembly.LookupParameter("Framing Member Volume").AsDouble());
            // The expected mass is 8 × 0.2 × 2 × 2.0 = 6.4: the truss's bounding-box extents times
            // its density, not the 0.5 volume parameter.
            Assert.Equal(8 * 0.2 * 2 * 2.0, assembly.LookupParameter("Framing Member Mass").AsDouble(), 6);

            // The computed volume is raised to 0.75 and the assembly is selected, because the
            // update acts on selected assemblies.
            t1.SetParameter("Volume", 0.75, BuiltInParameter.HOST_VOLUME_COMPUTED);
            app.ActiveUIDocument.Selection.SetElementIds(new[] { assembly.Id });
            Assert.Equal(Result.Succeeded, new TelvaVia.Truss.AssemblyTT.RT.Commands.UpdateTrussAssembly().Execute(data, ref message, new ElementSet()));

            Assert.Equal(0.75, assembly.LookupParameter("Framing Member Volume").AsDouble());
            // The mass stays at 6.4 while the volume follows the new 0.75, so the update rewrites
            // the volume only.
            Assert.Equal(8 * 0.2 * 2 * 2.0, assembly.LookupParameter("Framing Member Mass").AsDouble(), 6);
            // Neither command may leave a transaction open.
            Assert.Null(doc.OpenTransaction);
        }

        /// <summary>
        /// Sets the selection first, because the commands read it, then runs the command with fresh
        /// command data and discards the message.
        /// </summary>
        private static Result Run(IExternalCommand command, UIApplication app, params ElementId[] selection)
        {
            app.ActiveUIDocument.Selection.SetElementIds(selection);
            string message = "";
            return command.Execute(new ExternalCommandData(app), ref message, new ElementSet());
        }

        // The assembly is made and updated (which makes its configured views), then updated again after its truss's new Mark.
        [Fact]
        public void UpdateAfterANewMarkRenamesTheAssemblyAndLeavesOneViewPerConfiguredViewOnTheSheet()
        {
            // Two views are configured and persisted under the temporary root before any command
            // runs, so the commands read this configuration.
            var conf = new DefaultWorkShopmanager();
            conf.AssemblyViewsConfig.AssemblyViewConfigItems.Add(new AssemblyViewConfigItem { ViewName = "Front" });
            conf.AssemblyViewsConfig.AssemblyViewConfigItems.Add(new AssemblyViewConfigItem { ViewName = "Detail - Front" });
            conf.Persist(conf.ConfigurationName);
            var (app, t1, _) = TwoTrusses();
            Run(new TelvaVia.Truss.AssemblyTT.RT.Commands.CreateTrussAssembly(), app, t1.Id);
            var assembly = Assemblies(app).Single();
            // This first update makes the configured views, named with the mark at that time, such
            // as "T1 - Front".
            Run(new TelvaVia.Truss.AssemblyTT.RT.Commands.UpdateTrussAssembly(), app, assembly.Id);
            t1.SetParameter("Mark", "T1B", BuiltInParameter.ALL_MODEL_MARK);

            Assert.Equal(Result.Succeeded, Run(new TelvaVia.Truss.AssemblyTT.RT.Commands.UpdateTrussAssembly(), app, assembly.Id));

            Assert.Equal("T1B", assembly.Name);
            var doc = app.ActiveUIDocument.Document;
            // After the rename, the sheet still holds exactly the two views with their first
            // names, so the second update added no duplicates.
            Assert.Equal(new[] { "T1 - Front", "T1 - Detail - Front" }, doc.Elements.OfType<ViewSheet>().Single().GetAllPlacedViews().Select(id => doc.GetElement(id).Name));
        }

        // The create reports the truss's missing density; the update that follows, with the density given, reports its own item alone.
        [Fact]
        public void UpdateReportsNoItemOfTheCreateBefore()
        {
            var (app, t1, _) = TwoTrusses();
            Run(new TelvaVia.Truss.AssemblyTT.RT.Commands.CreateTrussAssembly(), app, t1.Id);
            // TaskDialog.Shown records each dialog text. The create has no density to use and
            // reports it as missing.
            Assert.Contains("missing Density", TaskDialog.Shown.Last());
            t1.SetParameter("Density", 2.0);

            Run(new TelvaVia.Truss.AssemblyTT.RT.Commands.UpdateTrussAssembly(), app, Assemblies(app).Single().Id);

            // The last dialog is the update's own message alone, without the density item from the
            // create.
            Assert.Equal("Var_AssemblyPartialUpdatedMessage", TaskDialog.Shown.Last());
        }

        [Fact]
        public void DisassembleRemovesTheAssemblyAndKeepsItsMembers()
        {
            var (app, t1, _) = TwoTrusses();
            app.ActiveUIDocument.Selection.SetElementIds(new[] { t1.Id });
            Assembly.CreateAssembly(app);
            var assembly = Assemblies(app).Single();
            app.ActiveUIDocument.Selection.SetElementIds(new[] { assembly.Id });
            var doc = app.ActiveUIDocument.Document;

            // Disassemble gets the UIDocument and an unstarted transaction.
            Assert.Equal(Autodesk.Revit.UI.Result.Succeeded, Assembly.Disassemble(app.ActiveUIDocument, new Transaction(doc, "Disassemble")));

            Assert.Empty(Assemblies(app));
            Assert.True(doc.Contains(t1.Id));
            // The member stays in the document but no longer refers to any assembly.
            Assert.Equal(ElementId.InvalidElementId, t1.AssemblyInstanceId);
        }
    }
}
