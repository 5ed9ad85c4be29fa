using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using TelvaVia.ElementUtils;
using TelvaVia.Revit.FramingExtensions4D.Classes.Assembly.MainAssembly;
using TelvaVia.Revit.FramingExtensions4D.Classes.Assembly.Manager;
using TelvaVia.Revit.FramingExtensions4D.Classes.Assembly.Services;
using TelvaVia.Revit.FramingExtensions4D.Classes.Utils;
using TelvaVia.Revit.FramingExtensions4D.Classes.Views.MakeshiftAssembly;
using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop;
using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.ExtendedData;
using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.Managers.xx;
using TelvaVia.Revit.FramingExtensions4D.Classes.XmlConfigurations;
using TelvaVia.Revit.SmartAssemblies.Classes.Selection;
using TelvaVia.Utilities.Comparers;
using Xunit;

// The configuration folder (ConfigurationRepositoryPathUtils.RootFolder) is one static setting that several test classes set.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TelvaVia.Tests
{
    /// <summary>
    /// Part 006's assembly tools, through the pieces Core's handlers call (Core.cs itself waits for
    /// TMP and SmartTags): creating assemblies by a workshop configuration, the configuration
    /// repository, what an assembly keeps, disassembling and purging detail views.
    /// </summary>
    public class Issue10Tests : IDisposable
    {
        private readonly string _root = Path.Combine(Path.GetTempPath(), "issue10-" + Guid.NewGuid().ToString("N"));

        public Issue10Tests()
        {
            ConfigurationRepositoryPathUtils.RootFolder = _root;
        }

        public void Dispose()
        {
            if (Directory.Exists(_root)) Directory.Delete(_root, true);
        }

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
                b.SetParameter("Mark", mark, BuiltInParameter.ALL_MODEL_MARK);
                return b;
            }
            return (doc, Beam("B1", 0), Beam(mark2, 3));
        }

        private static DefaultWorkShopmanager Config()
        {
            var conf = new DefaultWorkShopmanager { ConfigurationName = "Beams" };
            conf.AssemblyViewsConfig.AssemblyViewConfigItems.Add(new AssemblyViewConfigItem { ViewName = "Front" });
            conf.AssemblyViewsConfig.AssemblyViewConfigItems.Add(new AssemblyViewConfigItem { ViewName = "Top", CreateView = false });
            return conf;
        }

        // What CreateAssembliesFormList does per valid element: one assembly named by its Mark, with the configured views on its sheet.
        [Fact]
        public void CreatesOneAssemblyPerSelectedFramingElement()
        {
            var (doc, b1, b2) = TwoBeams();
            var conf = Config();
            var created = new List<AssemblyInstance>();
            var creator = new AssemblyCreator(doc, (c, a, e) => created.Add(a), name => true, true, true, "tr", conf, null);
            foreach (var e in AssemblyCreationPrerequests.FilterElementsValidForAssembly(new List<Element> { b1, b2 }))
            {
                Assert.False(creator.CreateAssemblyFromElements(e, ParameterUtilsAc.GetMark(e), XYZ.BasisY, out var assembly));
            }

            Assert.Equal(new[] { "B1", "B2" }, created.Select(a => a.Name));
            Assert.Equal(created[0].Id, b1.AssemblyInstanceId);
            Assert.Equal(new[] { b2.Id }, created[1].GetMemberIds());
            var sheet = AssemblyUtils.GetAssemblySheets(created[0]).Single();
            Assert.Equal("B1", sheet.SheetNumber);
            Assert.Equal(new[] { "B1 - Front" }, sheet.GetAllPlacedViews().Select(id => doc.GetElement(id).Name));
            Assert.Null(doc.OpenTransaction);
        }

        [Fact]
        public void TakenNameStopsCreatingWhenTheUserCancels()
        {
            var (doc, b1, b2) = TwoBeams("B1");
            var creator = new AssemblyCreator(doc, null, name => false, false, false, "tr", Config(), null);
            Assert.False(creator.CreateAssemblyFromElements(b1, "B1", XYZ.BasisY, out var first));
            Assert.True(creator.CreateAssemblyFromElements(b2, "B1", XYZ.BasisY, out var second));
            Assert.NotNull(first);
            Assert.Null(second);
            Assert.Equal(ElementId.InvalidElementId, b2.AssemblyInstanceId);
        }

        [Fact]
        public void ElementsWithoutMarkOrAlreadyInAnAssemblyAreNotValid()
        {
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
            var empty = AssemblyViewConfigRepository.GetRepository(null);
            Assert.Equal("Default", ((DefaultWorkShopmanager)AssemblyViewConfigRepository.GetDefaultConfig(null)).ConfigurationName);

            Config().Persist("Beams");
            var repository = AssemblyViewConfigRepository.GetRepository(null);
            Assert.Equal(2, repository.Configurations.Count);
            Assert.Equal("Front", repository.GetConfiguration("Beams").AssemblyViewsConfig.AssemblyViewConfigItems[0].ViewName);
            Assert.Null(repository.GetConfiguration("Walls"));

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
            assembly.AssemblyTypeName = "B1";
            var date = new DateTime(2024, 5, 1, 12, 0, 0);
            new AssemblyInfo(date, "-1", Config()).Persist(assembly);
            Assert.Null(AssemblyInfo.GetOrCreateInstanceConfiguration(assembly));
            AssemblyInfo.PersistAsOriginal(assembly, new AssemblyViewInstanceConfig { Configuration = Config() });
            AssemblyInfo.DeleteField(new[] { assembly }, AssemblyPersistance.ConfigurationFieldName);
            t.Commit();

            var info = AssemblyInfo.Get(assembly);
            Assert.Equal(("Beams", "B1", date), (info.ConfigurationName, info.AssemblyName, info.DateOfCreation));
            Assert.Null(AssemblyInfo.GetInstanceConfiguration(assembly));
            Assert.Equal("Beams", AssemblyInfo.GetOrCreateInstanceConfiguration(assembly).Configuration.ConfigurationName);
            Assert.NotNull(AssemblyInfo.GetInstanceConfiguration(assembly));
        }

        [Fact]
        public void DisassembleDeletesTheAssemblyViewsAndFreesTheMembers()
        {
            var (doc, b1, b2) = TwoBeams();
            new AssemblyCreator(doc, null, n => true, true, true, "tr", Config(), null).CreateAssemblyFromElements(b1, "B1", XYZ.BasisY, out var assembly);
            var uiDoc = new UIDocument(doc);
            uiDoc.Selection.SetElementIds(new[] { assembly.Id });
            var t = new Transaction(doc, "t");
            t.Start();
            var selected = SmartAssemblySelectionManager.GetSelectedOrPrompt(uiDoc, "", true, true);
            Assert.Equal(Result.Succeeded, new AssemblyDissassembler(uiDoc, t).DisassembleAssemblies(selected));
            t.Commit();

            Assert.False(doc.Contains(assembly.Id));
            Assert.Equal(ElementId.InvalidElementId, b1.AssemblyInstanceId);
            Assert.Empty(doc.Elements.OfType<View>());
            Assert.Equal(Result.Cancelled, new AssemblyDissassembler(uiDoc, t).DisassembleAssemblies(new List<AssemblyInstance>()));
        }

        [Fact]
        public void PurgeDeletesOnlyDetailViewsWithoutHostAndDeleteAllTheRest()
        {
            var (doc, b1, b2) = TwoBeams();
            var creator = new AssemblyCreator(doc, null, n => true, false, false, "tr", Config(), null);
            creator.CreateAssemblyFromElements(b1, "B1", XYZ.BasisY, out var a1);
            creator.CreateAssemblyFromElements(b2, "B2", XYZ.BasisY, out var a2);
            View Detail(AssemblyInstance host) { var v = doc.AddElement(new ViewSection()); v.SetParameter(DetailViewMakeshiftAssemblyPurger.HostParameterName, host.UniqueId); return v; }
            var kept = Detail(a1);
            var orphan = Detail(a2);
            var plain = doc.AddElement(new ViewSection { Name = "Section 1" });
            var t = new Transaction(doc, "t");
            t.Start();
            a2.Disassemble();

            var purger = new DetailViewMakeshiftAssemblyPurger(doc);
            Assert.Equal(Result.Succeeded, purger.PurgeViewsWithNoHost());
            Assert.True(doc.Contains(kept.Id));
            Assert.False(doc.Contains(orphan.Id));
            Assert.Equal(Result.Cancelled, purger.PurgeViewsWithNoHost());
            Assert.Equal(Result.Succeeded, purger.DeleteAllDetailViews());
            t.Commit();
            Assert.False(doc.Contains(kept.Id));
            Assert.True(doc.Contains(plain.Id));
        }

        // Updates run per main assembly with its copies, and in Mark order with numbers compared as numbers.
        [Fact]
        public void CopiesGroupUnderTheOldestAssemblyAndMarksSortAsNumbers()
        {
            var (doc, b1, b2) = TwoBeams();
            var creator = new AssemblyCreator(doc, null, n => true, false, false, "tr", Config(), null);
            creator.CreateAssemblyFromElements(b1, "B1", XYZ.BasisY, out var main);
            creator.CreateAssemblyFromElements(b2, "B2", XYZ.BasisY, out var copy);
            copy.AssemblyTypeName = "B1";

            var groups = MainAssemblyAndCopiesUtils.GroupAssemblyInstancesSA(new List<AssemblyInstance> { copy });
            Assert.Equal(main.Id, groups.Single().MainAssemblie.Id);
            Assert.Equal(new[] { copy.Id }, groups.Single().Copies.Select(c => c.Id));
            Assert.Equal(new[] { "B2", "b3", "B10" }, new[] { "B10", "b3", "B2" }.OrderBy(x => x, new AlphanumComparatorFast<string>(true)));
        }

        [Fact]
        public void AboutCommandRunsFromTheHostWithoutChangingTheModel()
        {
            var (doc, _, _) = TwoBeams();
            doc.ResetChanges();
            var app = new Autodesk.Revit.ApplicationServices.Application();
            doc.Application = app;
            var data = new ExternalCommandData(new UIApplication(app) { ActiveUIDocument = new UIDocument(doc) });
            var result = RevitHost.Program.Run(typeof(TelvaVia.Revit.SmartAssemblies.Commands.cAbout), data, out var message);
            Assert.Equal(Result.Succeeded, result);
            Assert.False(doc.IsModified);
        }
    }
}
