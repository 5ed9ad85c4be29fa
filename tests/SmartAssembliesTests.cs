/*
 * Drives the assembly tools against a Revit document built in code. Helpers build two marked
 * framing beams, a "Beams" workshop configuration and assemblies made by it. They reach a Core
 * type by name through reflection, fill its static UI application and its document, transaction
 * group and transaction, and call its handlers by name. Each test gets its own temporary
 * configuration root, set in the constructor and deleted in Dispose. Most tests build the model,
 * persist configurations, start the core, commit or restart its transaction, set the selection,
 * call a handler, and then check the document, the data stored on assemblies, or files. The last
 * two tests run commands through the host program instead.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using TelvaVia.ElementUtils;
using TelvaVia.Revit.FramingExtensions4D.Classes.Assembly.Manager;
using TelvaVia.Revit.FramingExtensions4D.Classes.Assembly.Services;
using TelvaVia.Revit.FramingExtensions4D.Classes.Utils;
using TelvaVia.Revit.FramingExtensions4D.Classes.Views.MakeshiftAssembly;
using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop;
using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.ExtendedData;
using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.Managers.xx;
using TelvaVia.Revit.FramingExtensions4D.Classes.XmlConfigurations;
using TelvaVia.Revit.FramingExtensions4D;
using TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig;
using TelvaVia.Revit.FramingExtensions4D.Forms.VM;
using TelvaVia.Revit.SmartAssemblies.Classes.Selection;
using Xunit;

// The configuration folder (ConfigurationRepositoryPathUtils.RootFolder) is one static setting that several test classes set.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TelvaVia.Tests
{
    /// <summary>
    /// Part 006's assembly tools, through Core's handlers and the pieces they call: creating assemblies
    /// by a workshop configuration, the configuration repository, what an assembly keeps, disassembling
    /// and purging detail views.
    /// </summary>
    public class SmartAssembliesTests : IDisposable
    {
        /// <summary>
        /// A fresh folder name per test. xUnit builds a new instance of the class for each test, so
        /// every test's repository starts under a folder of its own that is empty or not yet
        /// created.
        /// </summary>
        private readonly string _root = Path.Combine(Path.GetTempPath(), "smartassemblies-" + Guid.NewGuid().ToString("N"));

        public SmartAssembliesTests()
        {
            // Points the static root that the configuration repository reads at this test's
            // folder.
            ConfigurationRepositoryPathUtils.RootFolder = _root;
        }

        public void Dispose()
        {
            // Deletes recursively. The check covers tests that never wrote to the folder, where
            // Directory.Delete would throw.
            if (Directory.Exists(_root)) Directory.Delete(_root, true);
        }

        /// <summary>
        /// Builds two structural framing beams, each 4 long along x, with a box 0.2 wide that
        /// reaches 0.6 below its line. B1 lies at z 0 and the second beam at z 3 with mark2.
        /// Passing "B1" gives both beams the same mark, and passing "" leaves the second without a
        /// usable mark.
        /// </summary>
        private static (Document doc, FamilyInstance b1, FamilyInstance b2) TwoBeams(string mark2 = "B2")
        {
            var doc = new Document();
            FamilyInstance Beam(string mark, double z)
            {
                var b = doc.AddElement(new FamilyInstance
                {
                    Category = Category.Of(BuiltInCategory.OST_StructuralFraming),
                    Location = new LocationCurve(Line.CreateBound(new XYZ(0, 0, z), new XYZ(4, 0, z))),
                    BoundingBox = new BoundingBoxXYZ { Min = new XYZ(0, -0.1, z - 0.6), Max = new XYZ(4, 0.1, z) },
                });
                // The mark goes into the built-in mark parameter under the name Mark.
                b.SetParameter("Mark", mark, BuiltInParameter.ALL_MODEL_MARK);
                return b;
            }
            return (doc, Beam("B1", 0), Beam(mark2, 3));
        }

        /// <summary>
        /// The configuration most tests use, named Beams, has a Front view that is created and a
        /// Top view with CreateView false. An assembly made by it therefore gets only the view B1 -
        /// Front on its sheet.
        /// </summary>
        private static DefaultWorkShopmanager Config()
        {
            var conf = new DefaultWorkShopmanager { ConfigurationName = "Beams" };
            conf.AssemblyViewsConfig.AssemblyViewConfigItems.Add(new AssemblyViewConfigItem { ViewName = "Front" });
            conf.AssemblyViewsConfig.AssemblyViewConfigItems.Add(new AssemblyViewConfigItem { ViewName = "Top", CreateView = false });
            return conf;
        }

        [Fact]
        public void TakenNameStopsCreatingWhenTheUserCancels()
        {
            var (doc, b1, b2) = TwoBeams("B1");
            // The callback answers every question about a taken name with false.
            var creator = new AssemblyCreator(doc, null, name => false, false, false, "tr", Config(), null);
            // The first call makes the B1 assembly, returns false and hands the new assembly back
            // in first.
            Assert.False(creator.CreateAssemblyFromElements(b1, "B1", XYZ.BasisY, out var first));
            // b2 carries the same mark and is offered B1, which is now taken. The callback
            // refuses, so the call returns true, gives no assembly and leaves b2 outside any
            // assembly.
            Assert.True(creator.CreateAssemblyFromElements(b2, "B1", XYZ.BasisY, out var second));
            Assert.NotNull(first);
            Assert.Null(second);
            Assert.Equal(ElementId.InvalidElementId, b2.AssemblyInstanceId);
        }

        [Fact]
        public void ElementsWithoutMarkOrAlreadyInAnAssemblyAreNotValid()
        {
            // b2 gets an empty mark and b1 is put into an assembly first, so of the three
            // candidates only the assembly itself passes the filter.
            var (doc, b1, b2) = TwoBeams("");
            var t = new Transaction(doc, "t");
            t.Start();
            var assembly = AssemblyInstance.Create(doc, new[] { b1.Id }, b1.Category.Id);
            t.Commit();
            Assert.Equal(new Element[] { assembly }, AssemblyCreationPrerequests.FilterElementsValidForAssembly(new List<Element> { b1, b2, assembly }));
        }

        // AutoCreateAssembly and CreateAssembly look configurations up by name; an empty folder gets a "Default" one.
        [Fact]
        public void RepositoryReadsConfigurationsByNameAndKeepsTheDefault()
        {
            // The returned repository is not used. The call matters for what it leaves in the
            // folder, which the next line reads back as the default.
            var empty = AssemblyViewConfigRepository.GetRepository(null);
            Assert.Equal("Default", ((DefaultWorkShopmanager)AssemblyViewConfigRepository.GetDefaultConfig(null)).ConfigurationName);

            Config().Persist("Beams");
            var repository = AssemblyViewConfigRepository.GetRepository(null);
            // Two configurations now: Default and the Beams just persisted.
            Assert.Equal(2, repository.Configurations.Count);
            Assert.Equal("Front", repository.GetConfiguration("Beams").AssemblyViewsConfig.AssemblyViewConfigItems[0].ViewName);
            // An unknown name gives null instead of throwing.
            Assert.Null(repository.GetConfiguration("Walls"));

            // Changing the default takes a Persist on DefaultConfigInfo. Only after it does
            // GetDefaultConfig return Beams.
            repository.DefaultConfigInfo.ConfigurationName = "Beams";
            repository.DefaultConfigInfo.Persist();
            Assert.Equal("Beams", ((DefaultWorkShopmanager)AssemblyViewConfigRepository.GetDefaultConfig(null)).ConfigurationName);
        }

        // What an assembly keeps: its info, and the configuration it was made with as its original and its own.
        [Fact]
        public void AssemblyKeepsItsInfoAndConfiguration()
        {
            var (doc, b1, _) = TwoBeams();
            var t = new Transaction(doc, "t");
            t.Start();
            var assembly = AssemblyInstance.Create(doc, new[] { b1.Id }, b1.Category.Id);
            // The type name is what AssemblyInfo.Get reports as AssemblyName.
            assembly.AssemblyTypeName = "B1";
            var date = new DateTime(2024, 5, 1, 12, 0, 0);
            // A fixed date makes the read-back comparable exactly. The configuration name Beams is
            // stored with the info.
            new AssemblyInfo(date, "-1", Config()).Persist(assembly);
            // With only the info stored, GetOrCreate has nothing to build from and returns null.
            Assert.Null(AssemblyInfo.GetOrCreateInstanceConfiguration(assembly));
            AssemblyInfo.PersistAsOriginal(assembly, new AssemblyViewInstanceConfig { Configuration = Config() });
            // Removes the instance configuration field and keeps the original, so the next reads
            // show how the lookup falls back.
            AssemblyInfo.DeleteField(new[] { assembly }, AssemblyPersistance.ConfigurationFieldName);

            var info = AssemblyInfo.Get(assembly);
            Assert.Equal(("Beams", "B1", date), (info.ConfigurationName, info.AssemblyName, info.DateOfCreation));
            // GetInstanceConfiguration alone finds nothing, while GetOrCreate builds one from the
            // original named Beams.
            Assert.Null(AssemblyInfo.GetInstanceConfiguration(assembly));
            Assert.Equal("Beams", AssemblyInfo.GetOrCreateInstanceConfiguration(assembly).Configuration.ConfigurationName);
            t.Commit();
            // Present after the commit, so GetOrCreate stored what it built rather than only
            // returning it.
            Assert.NotNull(AssemblyInfo.GetInstanceConfiguration(assembly));
        }

        // Core's handlers, started behind the licence check with the state StartProtected sets: the
        // document and its UI document, and the group and transaction it opened (committed or restarted
        // as its branch for the action does before the call).
        private static readonly Type CoreType = typeof(TelvaVia.Revit.SmartAssemblies.Commands.cCreateAssembly).Assembly.GetType("TelvaVia.Revit.SmartAssemblies.Core.Core");

        /// <summary>
        /// Prepares a core instance. The static uiApp gets a UI application whose active document
        /// wraps doc, and the global settings take the document and the sheet-number postfix. The
        /// instance gets the document, a UI document, and an open group with an open transaction
        /// inside it. The transaction is handed back still open, so each caller commits it, commits
        /// and restarts it, or commits after the handler, depending on what the handler under test
        /// expects.
        /// </summary>
        private static object StartedCore(Document doc, out Transaction transaction)
        {
            var app = new Autodesk.Revit.ApplicationServices.Application();
            doc.Application = app;
            var uiDoc = new UIDocument(doc);
            // uiApp is static, so it stays set until the next StartedCore replaces it. Select and
            // the template transfer test read it back from here.
            CoreType.GetField("uiApp").SetValue(null, new UIApplication(app) { ActiveUIDocument = uiDoc });
            GLOBAL_SETTINGS.USE_SHEET_NUMBER_POSTFIX = true;
            GLOBAL_SETTINGS.SetStaticDocument(doc);
            var core = Activator.CreateInstance(CoreType);
            var group = new TransactionGroup(doc);
            // The group starts before the transaction so the transaction runs inside it, which
            // lets a test roll both back in turn.
            group.Start("Smart Assemblies");
            transaction = new Transaction(doc);
            transaction.Start("Smart Assemblies");
            // Fields are looked up with instance, public and non-public flags, so their access
            // level does not matter. A name that does not exist makes GetField return null and
            // SetValue throw.
            foreach (var (name, value) in new (string, object)[] { ("_document", doc), ("_uiDocument", uiDoc), ("_transactionGroup", group), ("_transaction", transaction) })
                CoreType.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(core, value);
            return core;
        }

        /// <summary>
        /// Picks the one method with this name and this many parameters, static or instance, and
        /// invokes it. Two methods sharing a name and arity would make Single throw. Static
        /// handlers are called with null as core, which reflection ignores for static methods.
        /// Values of out and ref parameters are written back into args, which is how callers read
        /// them after the call.
        /// </summary>
        private static object Call(object core, string name, params object[] args) =>
            CoreType.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
                .Single(m => m.Name == name && m.GetParameters().Length == args.Length).Invoke(core, args);

        /// <summary>
        /// Sets the selection on the UI document held by the static uiApp, the one the core was
        /// given.
        /// </summary>
        private static void Select(Document doc, params Element[] elements) =>
            ((UIApplication)CoreType.GetField("uiApp").GetValue(null)).ActiveUIDocument.Selection.SetElementIds(elements.Select(e => e.Id).ToList());

        /// <summary>
        /// Makes an assembly and records it. The creator, answering yes to every callback, builds
        /// the assembly from the element. A separate transaction then stores the info with the
        /// configuration's GUID and the original instance configuration that the factory builds
        /// from the document's dimensioning configurations. Every test calls it before StartedCore,
        /// while no core transaction is open.
        /// </summary>
        private static AssemblyInstance Assemble(Document doc, Element element, DefaultWorkShopmanager conf, string name = null)
        {
            // Without a name, the assembly takes the element's mark: B1 or B2 for TwoBeams.
            new AssemblyCreator(doc, null, n => true, true, true, "tr", conf, null).CreateAssemblyFromElements(element, name ?? ParameterUtilsAc.GetMark(element), XYZ.BasisY, out var assembly);
            var t = new Transaction(doc, "info");
            t.Start();
            new AssemblyInfo(DateTime.Now, conf.GUID, conf).Persist(assembly);
            AssemblyInfo.PersistAsOriginal(assembly, new AssemblyViewInstanceConfigFactory().Create(conf, SmartAssembliesCache.GetAllDimensioningConfigsFull(doc)));
            t.Commit();
            return assembly;
        }

        // A copy of the assembly, as Revit copies one (its type, so its name, and what is stored on it), made of the element.
        private static AssemblyInstance CopyOf(AssemblyInstance assembly, Element member)
        {
            // CopyElement with a zero offset returns the ids of the copies, and Single requires
            // exactly one: the copied assembly.
            var copy = (AssemblyInstance)assembly.Document.GetElement(ElementTransformUtils.CopyElement(assembly.Document, assembly.Id, XYZ.Zero).Single());
            // The given element, b2 in the tests, becomes the copy's member.
            copy.AddMemberIds(new[] { member.Id });
            return copy;
        }

        [Fact]
        public void CreateMakesOneAssemblyPerSelectedFramingElementWithTheDefaultConfiguration()
        {
            var (doc, b1, b2) = TwoBeams();
            Config().Persist("Beams");
            // Makes Beams the stored default, the configuration the create path is checked to
            // apply to every new assembly.
            var repository = AssemblyViewConfigRepository.GetRepository(doc);
            repository.DefaultConfigInfo.ConfigurationName = "Beams";
            repository.DefaultConfigInfo.Persist();
            var core = StartedCore(doc, out var t);
            t.Commit();
            // Selected as b2 then b1, yet the assemblies come out in the document as B1 then B2.
            Select(doc, b2, b1);

            // Two slots for the selection method's two parameters. Reflection writes its result
            // back into args[0], which is passed on as the first argument of the static
            // CreateAssembliesFormList.
            var args = new object[2];
            var selected = (List<Element>)Call(core, "GetSelectedElementsForCreateAssembly", args);
            var result = Call(null, "CreateAssembliesFormList", args[0], AssemblyCreationPrerequests.FilterElementsValidForAssembly(selected), doc, null, true, "");

            Assert.Equal(Result.Succeeded, result);
            var created = doc.Elements.OfType<AssemblyInstance>().ToList();
            Assert.Equal(new[] { "B1", "B2" }, created.Select(a => a.Name));
            Assert.Equal(created[0].Id, b1.AssemblyInstanceId);
            // Only Front lands on the assembly's single sheet, because Top has CreateView false.
            Assert.Equal(new[] { "B1 - Front" }, AssemblyUtils.GetAssemblySheets(created[0]).Single().GetAllPlacedViews().Select(id => doc.GetElement(id).Name));
            Assert.All(created, a => Assert.Equal("Beams", AssemblyInfo.GetInstanceConfiguration(a).Configuration.ConfigurationName));
        }

        [Fact]
        public void AutoCreateTakesEachElementsConfigurationAndSkipsAnEmptyOne()
        {
            var (doc, b1, b2) = TwoBeams();
            Config().Persist("Beams");
            // b1 names Beams in its configuration parameter. b2's is empty, so AutoCreate skips
            // b2.
            b1.SetParameter("Smart Assembly Configuration", "Beams");
            b2.SetParameter("Smart Assembly Configuration", "");
            var core = StartedCore(doc, out var t);
            t.Commit();
            Select(doc, b1, b2);

            // The single null is wrapped in an array. Otherwise it would bind to the params array
            // itself and leave args null.
            Assert.Equal(Result.Succeeded, Call(core, "AutoCreateAssembly", new object[] { null }));
            var assembly = doc.Elements.OfType<AssemblyInstance>().Single();
            Assert.Equal("B1", assembly.Name);
            Assert.Equal("Beams", AssemblyInfo.Get(assembly).ConfigurationName);
            Assert.Equal(ElementId.InvalidElementId, b2.AssemblyInstanceId);
        }

        // A selected member stands for its assembly; after the update the copies take what the main assembly keeps.
        [Fact]
        public void UpdateUpdatesTheSelectedMembersAssemblyAndItsCopies()
        {
            var (doc, b1, b2) = TwoBeams();
            var conf = Config();
            conf.Persist("Beams");
            // main is made with the persisted Beams. The copy made from it shares main's stored
            // data until the next lines change it.
            var main = Assemble(doc, b1, conf);
            var setup = new Transaction(doc, "Setup");
            setup.Start();
            var copy = CopyOf(main, b2);
            // Removing the copy's info means that Beams on the copy after the update can only come
            // from the update.
            AssemblyInfo.DeleteField(new[] { copy }, AssemblyPersistance.InfoFieldName);
            setup.Commit();
            var core = StartedCore(doc, out var t);
            // Committed and started again, so the handler gets an open transaction that holds none
            // of the setup.
            t.Commit();
            t.Start();
            Select(doc, b1);

            Assert.Equal(Result.Succeeded, Call(core, "UpdateAssembly", true, t, null, false));
            Assert.Equal("Beams", AssemblyInfo.Get(copy).ConfigurationName);
            // The handler leaves the selection empty when it ends.
            Assert.Empty(new UIDocument(doc).Selection.GetElementIds());
        }

        [Fact]
        public void UpdateAndRecalculateWritesMassAndSize()
        {
            var (doc, b1, _) = TwoBeams();
            // Density 2 on a beam whose box is 4 by 0.2 by 0.6.
            b1.SetParameter("Density", 2.0);
            var assembly = Assemble(doc, b1, Config());
            // Zeroed first, so the asserted values can only come from the recalculation.
            assembly.SetParameter("Assembly Mass", 0.0);
            assembly.SetParameter("Assembly Length", 0.0);
            assembly.SetParameter("Assembly Area", 0.0);
            var core = StartedCore(doc, out var t);
            t.Commit();
            t.Start();
            Select(doc, assembly);

            Assert.Equal(Result.Succeeded, Call(core, "UpdateRecalculate", new object[] { null }));
            // Mass = 4 × 0.2 × 0.6 × 2.0 = 0.96 from the box and the density. Length 4 is the
            // beam's run along x. Area 4 × 0.6 = 2.4 is length times the box's depth.
            Assert.Equal(4 * 0.2 * 0.6 * 2.0, assembly.LookupParameter("Assembly Mass").AsDouble(), 6);
            Assert.Equal(4.0, assembly.LookupParameter("Assembly Length").AsDouble(), 6);
            Assert.Equal(4.0 * 0.6, assembly.LookupParameter("Assembly Area").AsDouble(), 6);
        }

        // A bar of the assembly counts by its box, which has the bar's thickness.
        [Fact]
        public void UpdateAndRecalculateCountsTheBarsInTheMass()
        {
            var (doc, b1, _) = TwoBeams();
            b1.SetParameter("Density", 2.0);
            var assembly = Assemble(doc, b1, Config());
            assembly.SetParameter("Assembly Mass", 0.0);
            var core = StartedCore(doc, out var t);
            // A straight bar running 3 from x 0.5 to 3.5 at z -0.3, inside the beam. It is made in
            // the core's open transaction and added as a member before that transaction commits.
            var bar = Autodesk.Revit.DB.Structure.Rebar.CreateStraight(doc, b1, new XYZ(0.5, 0, -0.3), new XYZ(3.5, 0, -0.3), XYZ.BasisY);
            bar.SetParameter("Density", 10.0);
            assembly.AddMemberIds(new[] { bar.Id });
            t.Commit();
            t.Start();
            Select(doc, assembly);

            Assert.Equal(Result.Succeeded, Call(core, "UpdateRecalculate", new object[] { null }));
            // 0.96 from the beam plus the bar: 3.04 × 0.04 × 0.04 × 10 = 0.04864, so 1.00864 in
            // all. The box length 3.04 is the bar's run of 3 plus its 0.04 thickness.
            Assert.Equal(4 * 0.2 * 0.6 * 2.0 + 3.04 * 0.04 * 0.04 * 10.0, assembly.LookupParameter("Assembly Mass").AsDouble(), 6);
        }

        // Its named configuration is gone, so the update ends Cancelled after the instance configuration was dropped;
        // settled as Start settles it, the model is as it was.
        [Fact]
        public void CancelledUpdateByDefaultConfigurationLeavesTheModelAsItWas()
        {
            var (doc, b1, _) = TwoBeams();
            // Built with Config(), but Beams is never persisted in this test's fresh root, so the
            // update cannot find the named configuration.
            var assembly = Assemble(doc, b1, Config());
            var setup = new Transaction(doc, "Setup");
            setup.Start();
            // The flag read after the rollbacks. It is true again only if what the update dropped
            // was undone.
            AssemblyInfo.Persist(assembly, new AssemblyViewInstanceConfig { Configuration = Config(), IsInstanceConfiguration = true }, AssemblyPersistance.ConfigurationFieldName);
            setup.Commit();
            // Element ids before the core starts, compared after both rollbacks.
            var before = doc.Elements.Select(e => e.Id.Value).ToList();
            var core = StartedCore(doc, out var t);
            t.Commit();
            t.Start();
            Select(doc, assembly);

            Assert.Equal(Result.Cancelled, Call(core, "UpdateByDefaultConfiguration", t, null));
            // Rolled back from the inside out: the transaction first, then the group that holds
            // it.
            t.RollBack();
            ((TransactionGroup)CoreType.GetField("_transactionGroup", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(core)).RollBack();
            Assert.True(AssemblyInfo.GetInstanceConfiguration(assembly).IsInstanceConfiguration);
            Assert.Equal(before, doc.Elements.Select(e => e.Id.Value));
        }

        // What the change-configuration window goes on with: the chosen configuration becomes the assembly's.
        [Fact]
        public void ChangeConfigurationGivesTheAssemblyTheChosenOne()
        {
            var (doc, b1, _) = TwoBeams();
            var assembly = Assemble(doc, b1, Config());
            var walls = new DefaultWorkShopmanager { ConfigurationName = "Walls" };
            // Walls is persisted, so the chosen configuration also exists in the repository.
            walls.Persist("Walls");
            var core = StartedCore(doc, out var t);
            t.Commit();

            // UpdateTo is static and gets null as core. The lambda takes the event-handler
            // argument and does nothing; the three flags are passed as given.
            var result = Call(null, "UpdateTo", new List<AssemblyInstance> { assembly }, walls, null, (Action<object, EventArgs>)((x, y) => { }), true, false, true);
            Assert.Equal(Result.Succeeded, result);
            Assert.Equal("Walls", AssemblyInfo.GetInstanceConfiguration(assembly).Configuration.ConfigurationName);
            // No transaction is left open once it returns.
            Assert.Null(doc.OpenTransaction);
        }

        // InspectAssemblyConfig hands the configuration read from the chosen assembly to the workshop window, whose OK saves it.
        [Fact]
        public void InspectedConfigurationIsSavedOnTheChosenAssembly()
        {
            var (doc, b1, b2) = TwoBeams();
            var other = Assemble(doc, b1, Config());
            var assembly = Assemble(doc, b2, Config());
            // Called for the static settings it sets. The core and its open transaction are
            // discarded.
            StartedCore(doc, out _);

            // Renaming the first view and saving changes only assembly. other still reads Front.
            var manager = new WorkshopConfigManager(AssemblyInfo.GetInstanceConfiguration(assembly));
            manager.CurrentConfiguration.AssemblyViewsConfig.AssemblyViewConfigItems[0].ViewName = "Side";
            manager.Save();

            string FirstView(AssemblyInstance a) => AssemblyInfo.GetInstanceConfiguration(a).Configuration.AssemblyViewsConfig.AssemblyViewConfigItems[0].ViewName;
            Assert.Equal(("Side", "Front"), (FirstView(assembly), FirstView(other)));
        }

        // The workshop window's delete of the default configuration: the one that becomes current is the default.
        [Fact]
        public void DeletingTheDefaultConfigurationMakesTheCurrentOneTheDefault()
        {
            // Reading the empty root first leaves Default in it before Beams is added.
            AssemblyViewConfigRepository.GetRepository(null);
            Config().Persist("Beams");
            var repository = AssemblyViewConfigRepository.GetRepository(null);
            repository.DefaultConfigInfo.ConfigurationName = "Beams";
            repository.DefaultConfigInfo.Persist();
            // Delete runs on a manager built with an empty name while Beams is the stored default.
            // Afterwards both the manager's current name and the stored default read Default.
            var manager = new WorkshopConfigManager("");

            manager.Delete();

            Assert.Equal("Default", manager.CurrentName);
            Assert.Equal("Default", AssemblyViewConfigRepository.GetRepository(null).DefaultConfigInfo.ConfigurationName);
        }

        [Fact]
        public void DisassembleDeletesTheAssemblyViewsAndFreesTheMembers()
        {
            var (doc, b1, _) = TwoBeams();
            var assembly = Assemble(doc, b1, Config());
            var core = StartedCore(doc, out var t);
            // Disassemble runs inside the core's still-open transaction, which commits only
            // afterwards.
            Select(doc, assembly);

            Assert.Equal(Result.Succeeded, Call(core, "Disassemble"));
            t.Commit();
            Assert.False(doc.Contains(assembly.Id));
            Assert.Equal(ElementId.InvalidElementId, b1.AssemblyInstanceId);
            // No View element of any kind remains, so the views made with the assembly are gone
            // too.
            Assert.Empty(doc.Elements.OfType<View>());
        }

        // The save-as answer keeps the names, so only the dimensioning configurations that have no file yet are written.
        [Fact]
        public void SaveConfigurationFromAssemblyWritesItsMissingDimensioningConfiguration()
        {
            var (doc, b1, _) = TwoBeams();
            var dims = new SmartAssembliesSettingsVM { ConfigurationName = "Beam dims" };
            SmartAssembliesSettingsVM.Persist(new[] { dims });
            var conf = Config();
            // The Front view refers to the dimensioning configuration by GUID, not by name.
            conf.AssemblyViewsConfig.AssemblyViewConfigItems[0].DimensioningTemplate = new DimensioningTemplate { DimensioningGUID = new DimensioningGUID { GUID = dims.GUID } };
            var assembly = Assemble(doc, b1, conf);
            var file = Path.Combine(GLOBAL_PARAMETERS.GetDimensioningConfigPath(), "Beam dims.xml");
            // Removes the file that Persist wrote, so the handler has a missing file to write
            // back.
            File.Delete(file);
            var core = StartedCore(doc, out var t);
            t.Commit();
            t.Start();
            Select(doc, assembly);

            Assert.Equal(Result.Succeeded, Call(core, "SaveConfigurationFromAssembly", t));
            Assert.True(File.Exists(file));
            // The cache reads the single file back with the same GUID, so no second configuration
            // was made under a new GUID.
            Assert.Equal(dims.GUID, SmartAssembliesCache.GetAllDimensioningConfigsFull(doc).Single().GUID);
        }

        /// <summary>
        /// Views that the purger's own IsDetailView test counts as detail views.
        /// </summary>
        private static List<View> DetailViews(Document doc) => doc.Elements.OfType<View>().Where(DetailViewMakeshiftAssemblyPurger.IsDetailView).ToList();

        // A second run renews each host's detail view; purge then drops the one whose host is gone, and delete all drops the rest.
        [Fact]
        public void DetailViewsAreMadeOncePerHostThenPurgedAndDeleted()
        {
            var (doc, b1, b2) = TwoBeams();
            var a1 = Assemble(doc, b1, Config());
            var a2 = Assemble(doc, b2, Config());
            var core = StartedCore(doc, out var t);
            // One slot for the selection method's result, which reflection writes into args[0] and
            // which is passed as the last argument of CreateUpdateDetailViews.
            var args = new object[1];
            // Two passes, and afterwards each host still has exactly one detail view, so the
            // second pass renews rather than adds.
            for (int run = 0; run < 2; run++)
                Assert.Equal(Result.Succeeded, new TelvaVia.Revit.FramingExtensions4D.Classes.Views.MakeshiftAssembly.SmartAssemblies.DetailViewBatchUpdater(doc).CreateUpdateDetailViews((List<AssemblyInstance>)Call(core, "GetAssembliesForDetailViewCreateUpdate", args), t, (bool)args[0]));
            t.Commit();
            Assert.Equal(new[] { "B1 - Detail", "B2 - Detail" }, DetailViews(doc).Select(v => v.Name).OrderBy(n => n));

            t.Start();
            // Disassembling a2 leaves B2's detail view without a host.
            a2.Disassemble();
            Assert.Equal(Result.Succeeded, new DetailViewMakeshiftAssemblyPurger(doc).PurgeViewsWithNoHost());
            Assert.Equal(new[] { "B1 - Detail" }, DetailViews(doc).Select(v => v.Name));
            Assert.Equal(Result.Succeeded, new DetailViewMakeshiftAssemblyPurger(doc).DeleteAllDetailViews());
            t.Commit();
            Assert.Empty(DetailViews(doc));
            // The Front view is not a detail view and survives DeleteAllDetailViews.
            Assert.Contains(doc.Elements.OfType<View>(), v => v.Name == "B1 - Front");
        }

        // An assembly and its copy share a name; each gets its own detail view, under a name no other view has.
        [Fact]
        public void DetailViewsOfAnAssemblyAndItsCopyHaveDistinctNames()
        {
            var (doc, b1, b2) = TwoBeams();
            var main = Assemble(doc, b1, Config());
            var core = StartedCore(doc, out var t);
            // The copy is made inside the core's open transaction and is picked up by the same
            // run.
            CopyOf(main, b2);
            var args = new object[1];

            Assert.Equal(Result.Succeeded, new TelvaVia.Revit.FramingExtensions4D.Classes.Views.MakeshiftAssembly.SmartAssemblies.DetailViewBatchUpdater(doc).CreateUpdateDetailViews((List<AssemblyInstance>)Call(core, "GetAssembliesForDetailViewCreateUpdate", args), t, (bool)args[0]));
            t.Commit();
            var names = DetailViews(doc).Select(v => v.Name).ToList();
            Assert.Equal(2, names.Distinct().Count());
            // Both names begin with B1 - Detail, since the copy shares the name B1. The distinct
            // count shows they differ after that prefix.
            Assert.All(names, n => Assert.StartsWith("B1 - Detail", n));
        }

        // The configuration changed on the instance is dropped, the assembly is rebuilt by its named one as it now stands,
        // and the report names what the gravity point misses.
        [Fact]
        public void UpdateByDefaultConfigurationRebuildsTheAssemblyByItsNamedConfiguration()
        {
            var (doc, b1, _) = TwoBeams();
            var named = Config();
            // The stored Beams also creates Top, unlike the Config() the assembly was built with.
            // The views after the update therefore show which configuration was used.
            named.AssemblyViewsConfig.AssemblyViewConfigItems[1].CreateView = true;
            named.Persist("Beams");
            var assembly = Assemble(doc, b1, Config());
            var core = StartedCore(doc, out var t);
            // Marks the assembly's configuration as changed on the instance before the update
            // runs.
            AssemblyInfo.Persist(assembly, new AssemblyViewInstanceConfig { Configuration = Config(), IsInstanceConfiguration = true }, AssemblyPersistance.ConfigurationFieldName);
            t.Commit();
            t.Start();
            Select(doc, assembly);

            Assert.Equal(Result.Succeeded, Call(core, "UpdateByDefaultConfiguration", t, null));
            t.Commit();
            Assert.False(AssemblyInfo.GetInstanceConfiguration(assembly).IsInstanceConfiguration);
            // The report goes through TaskDialog and names the assembly, b1 by its integer id, and
            // the missing Density. No density is set on b1 in this test.
            Assert.Contains(": assembly B1, element (Id " + b1.Id.IntegerValue + "), missing Density (The element has no density.)", TaskDialog.Shown.Last());
            // B1 now has both Front and Top, as the stored Beams asks.
            Assert.Equal(new[] { "B1 - Front", "B1 - Top" }, doc.Elements.OfType<View>().Where(v => v.Name.StartsWith("B1 - ")).Select(v => v.Name));
        }

        [Fact]
        public void OpenAssemblySheetViewMakesTheSelectedAssemblysSheetActive()
        {
            var (doc, b1, _) = TwoBeams();
            var assembly = Assemble(doc, b1, Config());
            var uiDoc = new UIDocument(doc);
            // No core is started. The selection is set on a new UI document that is passed in
            // directly.
            uiDoc.Selection.SetElementIds(new[] { assembly.Id });

            Assert.Equal(Result.Succeeded, TelvaVia.Revit.SmartAssemblies.Classes.OpenAssemblySheetView.PromptToOpenAssemblySheetView(uiDoc));
            // The assembly's single sheet becomes the active view.
            Assert.Same(AssemblyUtils.GetAssemblySheets(assembly).Single(), uiDoc.ActiveView);
        }

        [Fact]
        public void LoadAnnotationSymbolsLoadsTheFamiliesOfTheLibrarysAnnotationsFolder()
        {
            var (doc, _, _) = TwoBeams();
            Directory.CreateDirectory(Path.Combine(_root, "Annotations"));
            // One family file, Assembly Tag, with one type, Standard, in the Annotations folder
            // under _root.
            File.WriteAllText(Path.Combine(_root, "Annotations", "Assembly Tag.rfa"), "<Family category=\"OST_AssemblyTags\"><Symbol name=\"Standard\"/></Family>");
            // The library path points at _root, so the Annotations folder is looked for under this
            // test's folder.
            TelvaVia.Utilities.AppDomainUtils.ConfigAppDomain.SetValue("PelreLiaRevitBidExtentionsC59.LibraryPathFull", _root);
            StartedCore(doc, out var t);
            t.Commit();

            // The title comes from the localized string for cLoadAnnotationSymbols. The last flag
            // is false.
            Assert.Equal(Result.Succeeded, TelvaVia.Revit.FramingExtensions4D.Classes.Assembly.TemplateProject.TemplateProjectLocationService.LoadAnnotationSymbols(doc, Tallenex.Mui.Localization.GetString("cLoadAnnotationSymbols"), false));
            // Exactly one family and one symbol are loaded, named after the file and its type.
            Assert.Equal("Assembly Tag", doc.Elements.OfType<Family>().Single().Name);
            Assert.Equal("Standard", doc.Elements.OfType<FamilySymbol>().Single().Name);
        }

        /// <summary>
        /// Where an image for a rebar is expected: a Tmp folder under the application data, with a
        /// file name built from the rebar's UniqueId, so each rebar maps to its own file.
        /// </summary>
        private static string RebarImage(Element rebar) =>
            Path.Combine(TelvaVia.Utilities.AppDomainUtils.ApplicationData.GetFolderInApplicationDataAndToolFolder("Tmp", true), "Rebar_" + rebar.UniqueId + ".png");

        /// <summary>
        /// Two straight bars are made in b1 at y 0.2 and 0.4 inside the core's open transaction.
        /// Optionally only the first is selected. The action runs on a RebarImageService, the
        /// transaction commits, and the images found for the two bars are returned. They are
        /// deleted first, because Dispose only clears _root and leftover images would be counted by
        /// later runs.
        /// </summary>
        private static List<string> RebarImages(Func<TelvaVia.Revit.SmartAssemblies.TMP.Rebars.RebarImageService, Result> action, bool selectFirst)
        {
            var (doc, b1, _) = TwoBeams();
            StartedCore(doc, out var t);
            var rebars = new[] { 0.2, 0.4 }.Select(y => Autodesk.Revit.DB.Structure.Rebar.CreateStraight(doc, b1, new XYZ(0.1, y, -0.3), new XYZ(3.9, y, -0.3), XYZ.BasisY)).ToList();
            if (selectFirst) Select(doc, rebars[0]);
            Assert.Equal(Result.Succeeded, action(new TelvaVia.Revit.SmartAssemblies.TMP.Rebars.RebarImageService(doc, true)));
            t.Commit();
            var made = rebars.Select(RebarImage).Where(File.Exists).ToList();
            made.ForEach(File.Delete);
            return made;
        }

        [Fact]
        public void SelectedRebarImageIsDrawnForTheSelectedRebarOnly()
        {
            // One image: only the selected first bar gets one.
            Assert.Single(RebarImages(s => s.GenerateSelectedRebarImages(), true));
        }

        [Fact]
        public void ProjectRebarImagesAreDrawnForEveryRebar()
        {
            // Both bars get an image without any selection.
            Assert.Equal(2, RebarImages(s => s.GenerateRebarImagesForProject(), false).Count);
        }

        // What the path windows keep (their OK persists them) is read back when the settings start again.
        [Fact]
        public void SavedConfigurationAndTemplatePathsAreReadBackAfterARestart()
        {
            var folder = Path.Combine(_root, "moved");
            try
            {
                var paths = TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.ConfigurationPathConfig.GetSettings(true, "", null);
                paths.ConfigurationFolder = folder;
                // Persist reports success, and the moved folder becomes the configuration folder
                // to read back.
                Assert.True(paths.Persist());
                var templates = TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.ConfigureRevitTemplateFilesConfig.GetSettings(true);
                templates.Items[0].FullPath = Path.Combine(_root, "template.rvt");
                templates.Persist();
                // Clearing the static root makes its next read come from the persisted path
                // settings, as after a restart.
                ConfigurationRepositoryPathUtils.RootFolder = null;

                Assert.Equal(folder, ConfigurationRepositoryPathUtils.RootFolder);
                Assert.Equal(Path.Combine(_root, "template.rvt"), TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.ConfigureRevitTemplateFilesConfig.GetSettings(false).GetSelectedPath());
            }
            finally
            {
                // Runs even when an assertion fails. Its return value is not used.
                TelvaVia.Utilities.AppDomainUtils.ApplicationData.GetFileNameInToolsFolder("ConfigurationPath.xml", true);
            }
        }

        // The template project is a model file (read as the host example reads its models): the title block
        // type the open model lacks is copied in, the one it has and the template's elements are not.
        [Fact]
        public void TransferProjectStandartsCopiesTheTemplatesTypesTheModelLacks()
        {
            var (doc, _, _) = TwoBeams();
            // The model already has the A3 title block type.
            doc.AddElement(new FamilySymbol { Name = "A3", Category = Category.Of(BuiltInCategory.OST_TitleBlocks) });
            var template = Path.Combine(_root, "Template.rvt");
            Directory.CreateDirectory(_root);
            // The template model holds the title block types A3 and A1 and one instance of A1.
            File.WriteAllText(template, "<?xml version=\"1.0\"?>\n<Model title=\"Template\">\n"
                + "  <FamilySymbol id=\"10\" name=\"A3\" category=\"OST_TitleBlocks\" />\n  <FamilySymbol id=\"11\" name=\"A1\" category=\"OST_TitleBlocks\" />\n"
                + "  <FamilyInstance id=\"20\" name=\"A1\" type=\"11\" category=\"OST_TitleBlocks\" />\n</Model>\n");
            var config = new TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.ConfigureRevitTemplateFilesConfig();
            config.Items.Add(new TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.ConfigureRevitTemplateFilesConfigItem { FullPath = template, IsSelected = true });
            config.Persist();
            StartedCore(doc, out var t);
            t.Commit();
            // Clears the change record, so doc.Added holds only what the transfer adds.
            doc.ResetChanges();

            var result = TelvaVia.Revit.FramingExtensions4D.Classes.Assembly.TemplateProject.TemplateProjectLocationService.TransferProjectStandarts(
                (UIApplication)CoreType.GetField("uiApp").GetValue(null), false);

            Assert.Equal(Result.Succeeded, result);
            // Exactly one added element, the A1 type. A3 already exists, and the template's
            // instance is not copied.
            var added = Assert.Single(doc.Added);
            var copied = Assert.IsType<FamilySymbol>(doc.GetElement(new ElementId(added)));
            Assert.Equal(("A1", BuiltInCategory.OST_TitleBlocks), (copied.Name, copied.Category.BuiltInCategory));
        }

        [Fact]
        public void ACoreCommandFromTheHostEndsFailedAtTheLicenceRefusal()
        {
            var (doc, b1, b2) = TwoBeams();
            // Reset, so IsModified reports only what the command changed.
            doc.ResetChanges();
            var app = new Autodesk.Revit.ApplicationServices.Application();
            doc.Application = app;
            var uiDoc = new UIDocument(doc);
            // Both beams are selected, so a create that ran would leave assemblies behind; none
            // remain.
            uiDoc.Selection.SetElementIds(new[] { b1.Id, b2.Id });
            var data = new ExternalCommandData(new UIApplication(app) { ActiveUIDocument = uiDoc });

            // Runs the command type through the host program with command data whose UI
            // application wraps this document. message receives the refusal text.
            var result = RevitHost.Program.Run(typeof(TelvaVia.Revit.SmartAssemblies.Commands.cCreateAssembly), data, out var message);
            Assert.Equal(Result.Failed, result);
            Assert.Contains("not licensed", message);
            Assert.False(doc.IsModified);
            Assert.Empty(doc.Elements.OfType<AssemblyInstance>());
        }

        [Fact]
        public void AboutCommandShowsItsTextFromTheHostWithoutChangingTheModel()
        {
            var (doc, _, _) = TwoBeams();
            doc.ResetChanges();
            var app = new Autodesk.Revit.ApplicationServices.Application();
            doc.Application = app;
            var data = new ExternalCommandData(new UIApplication(app) { ActiveUIDocument = new UIDocument(doc) });
            // Console output is captured, since the about text is checked there. The original
            // writer is restored in finally even if Run throws.
            var console = Console.Out;
            var shown = new StringWriter();
            Console.SetOut(shown);
            Result result;
            try { result = RevitHost.Program.Run(typeof(TelvaVia.Revit.SmartAssemblies.Commands.cAbout), data, out var message); }
            finally { Console.SetOut(console); }
            Assert.Equal(Result.Succeeded, result);
            Assert.False(doc.IsModified);
            // the about text comes from 006's Mui resource, not its key
            Assert.Contains("[About] ", shown.ToString());
            Assert.DoesNotContain("cAboutText", shown.ToString());
        }
    }
}
