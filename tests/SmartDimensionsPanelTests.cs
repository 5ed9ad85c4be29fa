/*
 * Tests drive the Smart Dimensions panel's "Dimension Elements in View" action against an
 * in-memory Revit document holding a section view and a few framing members. The constructor
 * points the configuration root and the settings folder at a temporary folder that is unique to
 * each test. OpenPanel then repeats the command's setup: the static UI application on Core, the
 * items provider factory, and the panel built inside a committed transaction group. It returns a
 * click that runs the action through TaskActionEventHandler. The tests then read the dimensions,
 * the rule settings stored on them and the view's record of dimensions.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using TelvaVia.Revit.FramingDimensioning.BusinessLogic.Measure.ElementMeasurers;
using TelvaVia.Revit.FramingDimensioning.Common.Executors;
using TelvaVia.Revit.FramingDimensioning.DataAccess.ConfigurationRepositories;
using TelvaVia.Revit.FramingDimensioning.DataAccess.Repositories;
using TelvaVia.Revit.FramingDimensioning.Plugin.Providers;
using TelvaVia.Revit.FramingDimensioning.Plugin.QuickMenu;
using TelvaVia.Revit.FramingExtensions4D.Classes.Utils;
using Xunit;

namespace TelvaVia.Tests
{
    /// <summary>
    /// The Smart Dimensions panel that 006's cOpenDimensioningPlane opens (OpenAsyncView with no view
    /// model), behind the licence check. Its window is WPF and is followed through the code: the
    /// panel's view model and the handler that runs a clicked action through Revit's external event.
    /// </summary>
    [Collection("Smart tags")]
    public class SmartDimensionsPanelTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own folder, and Dispose
        /// deletes only that folder.
        /// </summary>
        private readonly string _root = Path.Combine(Path.GetTempPath(), "smartdimensions-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Read before the constructor overwrites it, so that Dispose can put the shared static
        /// back for the tests that follow.
        /// </summary>
        private readonly string _settingsFolder = FramingConfigurationPathConfigUtils.SettingsFolder;
        /// <summary>
        /// Resolved by name through reflection from the assembly that holds cCreateAssembly;
        /// OpenPanel uses this type both for its static uiApp field and for InitSmartDimensions.
        /// </summary>
        private static readonly Type CoreType = typeof(TelvaVia.Revit.SmartAssemblies.Commands.cCreateAssembly).Assembly.GetType("TelvaVia.Revit.SmartAssemblies.Core.Core");

        public SmartDimensionsPanelTests()
        {
            // Both statics are redirected, so rule files and the items provider's configuration
            // folder resolve under _root, as the second test's path assertion confirms.
            ConfigurationRepositoryPathUtils.RootFolder = _root;
            FramingConfigurationPathConfigUtils.SettingsFolder = _root;
        }

        public void Dispose()
        {
            // Puts back the shared statics that the constructor and OpenPanel changed; the "Smart
            // tags" collection keeps these tests from running in parallel with SmartTagsTests,
            // which changes the same statics.
            FramingConfigurationPathConfigUtils.SettingsFolder = _settingsFolder;
            ItemsProviderFactory.ExternalItemsProviderFactory = null;
            if (Directory.Exists(_root)) Directory.Delete(_root, true);
        }

        /// <summary>
        /// The view looks along -Y with right along X and up along Z, so a member's X extent reads
        /// as its horizontal length and its Z extent as its height.
        /// </summary>
        private static Document Section()
        {
            var doc = new Document { Application = new Autodesk.Revit.ApplicationServices.Application() };
            doc.ActiveView = doc.AddElement(new ViewSection { ViewDirection = XYZ.BasisY.Negate(), RightDirection = XYZ.BasisX, UpDirection = XYZ.BasisZ });
            return doc;
        }

        /// <summary>
        /// A member is described only by its category and bounding box; the measured values in the
        /// tests come from these boxes.
        /// </summary>
        private static FamilyInstance Member(Document doc, BuiltInCategory category, XYZ min, XYZ max)
        {
            return doc.AddElement(new FamilyInstance { Category = Category.Of(category), BoundingBox = new BoundingBoxXYZ { Min = min, Max = max } });
        }

        /// <summary>
        /// A null category gives an empty RuleCategory, which matches any category; otherwise the
        /// category's integer value is stored as text, and that is the form the second test
        /// compares against.
        /// </summary>
        private static MeasurementSettingsFromDimensionConfig Rule(BuiltInCategory? category = null, string groupId = "")
        {
            var rule = new MeasurementSettingsFromDimensionConfig { RuleCategory = category == null ? "" : ((int)category).ToString(), RuleGroupId = groupId };
            rule.Rule.Measure = true;
            return rule;
        }

        // The state StartProtected sets, and its cOpenDimensioningPlane branch: the group and
        // transaction it opened, the items provider factory, and the panel made while the command runs;
        // gives a click on its "Dimension Elements in View".
        private static Action OpenPanel(UIApplication uiApp)
        {
            Document doc = uiApp.ActiveUIDocument.Document;
            // A null target sets the static field, which stands in for what StartProtected stores
            // before the panel is built.
            CoreType.GetField("uiApp").SetValue(null, uiApp);
            var group = new TransactionGroup(doc);
            group.Start("Smart Assemblies");
            var transaction = new Transaction(doc, "Smart Assemblies");
            transaction.Start();
            // Binds the factory to Core's private static InitSmartDimensions; CreateDelegate
            // throws if that method's signature differs from Func<UIApplication, ItemsProvider>.
            ItemsProviderFactory.ExternalItemsProviderFactory = (Func<UIApplication, ItemsProvider>)Delegate.CreateDelegate(typeof(Func<UIApplication, ItemsProvider>),
                CoreType.GetMethod("InitSmartDimensions", BindingFlags.NonPublic | BindingFlags.Static));
            var clickedActions = new TaskActionEventHandler();
            IAsyncViewMainVM panel = new SmartDimensionsAsyncMainViewVM(false, uiApp);
            // The panel is built while the transaction is open, and both are closed before any
            // click, so the action must open its own transaction.
            transaction.Commit();
            group.Assimilate();

            // Single throws unless exactly one task action belongs to group "2", which is the one
            // the click raises.
            TaskAction dimension = panel.CreateTaskActions().Single(a => a.Group == "2");
            return () =>
            {
                // Each click must be accepted by the handler and must leave the document without
                // an open transaction.
                Assert.Equal(ExternalEventRequest.Accepted, clickedActions.Raise(dimension));
                Assert.False(doc.IsModifiable);
            };
        }

        [Fact]
        public void Clicked_dimension_action_runs_through_the_external_event_and_a_second_run_replaces_the_view_dimensions()
        {
            var doc = Section();
            // The beam spans X 0..10 and Z 0..2, so its expected measurements are 10 and 2; the
            // member above it (X 0..4, Z 5..6) carries no stored rule.
            var beam = Member(doc, BuiltInCategory.OST_StructuralFraming, XYZ.Zero, new XYZ(10, 0.5, 2));
            Member(doc, BuiltInCategory.OST_StructuralFraming, new XYZ(0, 0, 5), new XYZ(4, 0.5, 6));
            using (var t = new Transaction(doc, "rule"))
            {
                t.Start();
                // The rule with group "6" is stored on the beam only; this is what the click finds
                // and measures by.
                new DimensionSettingsPersister().SetValue(beam, Rule(groupId: "6"));
                t.Commit();
            }
            Action clickDimensionElementsInView = OpenPanel(new UIApplication(doc.Application) { ActiveUIDocument = new UIDocument(doc) });

            // Two clicks: the second must replace the first run's dimensions, not add to them, so
            // the count stays at two.
            clickDimensionElementsInView();
            clickDimensionElementsInView();

            var dimensions = doc.Elements.OfType<Dimension>().ToList();
            // Only the beam is measured, giving 10 and 2; rounding to six places absorbs
            // floating-point error in the measured values.
            Assert.Equal(new[] { 2.0, 10.0 }, dimensions.Select(d => Math.Round(d.Value.Value, 6)).OrderBy(v => v));
            Assert.All(dimensions, d => Assert.Equal("6", new DimensionSettingsPersister().Provide(d).RuleGroupId));
            // The view's own record of dimensions must also hold exactly two entries after the
            // second run.
            Assert.Equal(2, new DimensionPersister(doc.ActiveView).GetDimensions().Count);
        }

        [Fact]
        public void Dimension_action_measures_by_the_configuration_chosen_in_the_panel_folder()
        {
            var doc = Section();
            Member(doc, BuiltInCategory.OST_StructuralFraming, XYZ.Zero, new XYZ(10, 0.5, 2));
            Member(doc, BuiltInCategory.OST_StructuralFraming, new XYZ(0, 0, 5), new XYZ(4, 0.5, 6));
            // A column stands beside the framing; it would be measured only under "Alpha", whose
            // rule matches any category by group.
            var column = Member(doc, BuiltInCategory.OST_StructuralColumns, new XYZ(12, 0, 0), new XYZ(13, 0.5, 8));
            var uiApp = new UIApplication(doc.Application) { ActiveUIDocument = new UIDocument(doc) };
            Action clickDimensionElementsInView = OpenPanel(uiApp);
            // "Beams" has a rule for structural framing and none for columns; "Alpha", the folder's
            // first, measures columns by their group; "Beams" is chosen as the window's OK saves it.
            ItemsProvider itemsProvider = ItemsProviderFactory.Create(uiApp);
            // Confirms that the redirected root reaches the provider, so the configuration files
            // below are written where the panel reads them.
            Assert.Equal(Path.Combine(_root, "SmartAssemblies", "SmartDimensions"), itemsProvider.ConfigurationsPath);
            var serializer = new XmlSerializer(typeof(System.Collections.Generic.List<MeasurementSettingsFromDimensionConfig>));
            // Each file is an XML list of rule objects; the file name without its extension is the
            // configuration name.
            using (var file = File.Create(Path.Combine(itemsProvider.ConfigurationsPath, "Beams.xml"))) serializer.Serialize(file, new[] { Rule(BuiltInCategory.OST_StructuralFraming) }.ToList());
            using (var file = File.Create(Path.Combine(itemsProvider.ConfigurationsPath, "Alpha.xml"))) serializer.Serialize(file, new[] { Rule(groupId: "4") }.ToList());
            // The tree view model is built from the same provider the panel uses, and
            // SetConfigurationInUse records the choice the way the window's OK does.
            var tree = new MainTreeViewModelProvider(itemsProvider, null, null, true).Provide();
            tree.SelectedConfigurationName = "Beams";
            SmartDimensionConfigurationRepository.SetConfigurationInUse(tree.ConfigurationsFolder, tree.SelectedConfigurationName);

            clickDimensionElementsInView();

            var dimensions = doc.Elements.OfType<Dimension>().ToList();
            // Under "Beams" both framing members are measured: 10 and 2 for the beam, and 4 and 1
            // for the member above it.
            Assert.Equal(new[] { 1.0, 2.0, 4.0, 10.0 }, dimensions.Select(d => Math.Round(d.Value.Value, 6)).OrderBy(v => v));
            // The column must not appear in any reference of any dimension, which shows that
            // "Alpha" was not applied.
            Assert.DoesNotContain(dimensions.SelectMany(d => d.References.Cast<Reference>()), r => r.ElementId == column.Id);
            // Every dimension carries the category rule from "Beams", not the group rule from
            // "Alpha".
            Assert.All(dimensions, d => Assert.Equal(((int)BuiltInCategory.OST_StructuralFraming).ToString(), new DimensionSettingsPersister().Provide(d).RuleCategory));
        }
    }
}
