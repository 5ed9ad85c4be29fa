using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using TelvaVia.Revit.FramingDimensioning.BusinessLogic.Measure.ElementMeasurers;
using TelvaVia.Revit.FramingDimensioning.Common.Executors;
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
    public class SmartDimensionsPanelTests : IDisposable
    {
        private readonly string _root = Path.Combine(Path.GetTempPath(), "smartdimensions-" + Guid.NewGuid().ToString("N"));
        private static readonly Type CoreType = typeof(TelvaVia.Revit.SmartAssemblies.Commands.cCreateAssembly).Assembly.GetType("TelvaVia.Revit.SmartAssemblies.Core.Core");

        public SmartDimensionsPanelTests()
        {
            ConfigurationRepositoryPathUtils.RootFolder = _root;
        }

        public void Dispose()
        {
            ItemsProviderFactory.ExternalItemsProviderFactory = null;
            if (Directory.Exists(_root)) Directory.Delete(_root, true);
        }

        [Fact]
        public void Clicked_dimension_action_runs_through_the_external_event_and_dimensions_the_element_with_a_rule()
        {
            var doc = new Document { Application = new Autodesk.Revit.ApplicationServices.Application() };
            var view = doc.AddElement(new ViewSection { ViewDirection = XYZ.BasisY.Negate(), RightDirection = XYZ.BasisX, UpDirection = XYZ.BasisZ });
            doc.ActiveView = view;
            var beam = doc.AddElement(new FamilyInstance { Category = Category.Of(BuiltInCategory.OST_StructuralFraming), BoundingBox = new BoundingBoxXYZ { Min = XYZ.Zero, Max = new XYZ(10, 0.5, 2) } });
            doc.AddElement(new FamilyInstance { Category = Category.Of(BuiltInCategory.OST_StructuralFraming), BoundingBox = new BoundingBoxXYZ { Min = new XYZ(0, 0, 5), Max = new XYZ(4, 0.5, 6) } });
            var rule = new MeasurementSettingsFromDimensionConfig();
            rule.Rule.Measure = true;
            new DimensionSettingsPersister().SetValue(beam, rule);

            // The state StartProtected sets, and its cOpenDimensioningPlane branch: the group and
            // transaction it opened, the items provider factory, and the panel made while the command runs.
            var uiApp = new UIApplication(doc.Application) { ActiveUIDocument = new UIDocument(doc) };
            CoreType.GetField("uiApp").SetValue(null, uiApp);
            var group = new TransactionGroup(doc);
            group.Start("Smart Assemblies");
            var transaction = new Transaction(doc, "Smart Assemblies");
            transaction.Start();
            ItemsProviderFactory.ExternalItemsProviderFactory = (Func<UIApplication, ItemsProvider>)Delegate.CreateDelegate(typeof(Func<UIApplication, ItemsProvider>),
                CoreType.GetMethod("InitSmartDimensions", BindingFlags.NonPublic | BindingFlags.Static));
            var clickedActions = new TaskActionEventHandler();
            IAsyncViewMainVM panel = new SmartDimensionsAsyncMainViewVM(false, uiApp);
            transaction.Commit();
            group.Assimilate();

            TaskAction dimension = panel.CreateTaskActions().Single(a => a.Group == "2");
            Assert.Equal(ExternalEventRequest.Accepted, clickedActions.Raise(dimension));

            var dimensions = doc.Elements.OfType<Dimension>().ToList();
            Assert.Equal(new[] { 2.0, 10.0 }, dimensions.Select(d => Math.Round(d.Value.Value, 6)).OrderBy(v => v));
            Assert.All(dimensions, d => Assert.Same(rule, new DimensionSettingsPersister().Provide(d)));
            Assert.Equal(2, new DimensionPersister(view).GetDimensions().Count);
            Assert.False(doc.IsModifiable);
        }
    }
}
