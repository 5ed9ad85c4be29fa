/*
 * Tests cover smart tags on an in-memory Revit document: configuration lookup after
 * initialisation, placing tags by a saved rule, the view's record of placed tags, deleting and
 * updating tags, refusal on 3D views, and the positioner's edge points. Build makes the document,
 * redirects the settings folder to a per-test temporary folder, and runs TryInitialize. It then
 * creates the shared parameters the view record needs and saves one tagging configuration, so the
 * steps must happen in that order. AddSTags wraps the tagging call in a transaction it commits, as
 * the panel's actions do. Dispose restores the shared statics and AppDomain data, which is why
 * this class shares a collection with the dimension tests.
 */
using System;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using TelvaVia.Revit.FramingDimensioning.BusinessLogic.Model.Rule.Enumerations;
using System.Collections.Generic;
using TelvaVia.Revit.FramingDimensioning.DataAccess.ConfigurationRepositories;
using TelvaVia.Revit.FramingDimensioning.Plugin.Providers;
using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop;
using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.SmartTags;
using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.SmartTags.Enums;
using TelvaVia.Revit.SmartTags;
using TelvaVia.Revit.SmartTags.QuickMenu;
using TelvaVia.Revit.SmartTags.Tools;
using Xunit;

namespace TelvaVia.Tests
{
    [Collection("Smart tags")]
    public class SmartTagsTests : IDisposable
    {
        /// <summary>
        /// The key under which the view's record of placed tags is read back with
        /// ViewTags.GetViewTags.
        /// </summary>
        private const string ViewTagsKey = "SmartViewTags";
        private readonly string _root = Path.Combine(Path.GetTempPath(), "smarttags-" + Guid.NewGuid().ToString("N"));
        private readonly string _settingsFolder = FramingConfigurationPathConfigUtils.SettingsFolder;
        /// <summary>
        /// Captured before any test runs TryInitialize, so Dispose can restore the AppDomain value
        /// exactly, null included.
        /// </summary>
        private readonly object _configsRoot = AppDomain.CurrentDomain.GetData("ApplicationData_ConfigsRootPath");

        // The settings folder and the configurations root that TryInitialize sets point back where they were,
        // so that no later tagging makes the deleted folder again.
        public void Dispose()
        {
            FramingConfigurationPathConfigUtils.SettingsFolder = _settingsFolder;
            ItemsProviderFactory.ExternalItemsProviderFactory = null;
            AppDomain.CurrentDomain.SetData("ApplicationData_ConfigsRootPath", _configsRoot);
            if (Directory.Exists(_root)) Directory.Delete(_root, true);
        }

        /// <summary>
        /// Collects what Build creates, so each test can reach the document, view, beams and tag
        /// type without looking them up.
        /// </summary>
        private class Model
        {
            public Document Doc;
            public UIApplication UiApp;
            public View View;
            public FamilyInstance Beam1, Beam2;
            public FamilySymbol TagType;
        }

        /// <summary>
        /// The beam runs along X from 0 to 10 at height 0.5, in a box 0.5 deep and 1 high, so in
        /// the section it covers x 0..10 and z 0..1.
        /// </summary>
        private static FamilyInstance Beam(Document doc, double y)
        {
            return doc.AddElement(new FamilyInstance
            {
                Category = Category.Of(BuiltInCategory.OST_StructuralFraming),
                Location = new LocationCurve(Line.CreateBound(new XYZ(0, y, 0.5), new XYZ(10, y, 0.5))),
                BoundingBox = new BoundingBoxXYZ { Min = new XYZ(0, y - 0.25, 0), Max = new XYZ(10, y + 0.25, 1) },
            });
        }

        // Two beams along X seen in a section looking along +Y, one framing tag type, and one saved
        // tagging configuration whose rule (framing group 6) puts a tag at the top middle of each
        // member; the smart tags initialised on the document as the tools' start does.
        private Model Build(View view = null)
        {
            var doc = new Document { Application = new Autodesk.Revit.ApplicationServices.Application() };
            var m = new Model { Doc = doc };
            // A view passed in replaces the default section; the 3D test uses this to reach
            // DeleteTagsInView's refusal.
            m.View = doc.AddElement(view ?? new ViewSection { RightDirection = XYZ.BasisX, UpDirection = XYZ.BasisZ, ViewDirection = -XYZ.BasisY });
            doc.ActiveView = m.View;
            // The tag family must be in the framing tags category; its type's display name,
            // "Framing Tag : Mark", is what DocumentTagTypes maps the type's id to.
            var family = doc.AddElement(new Family { Name = "Framing Tag", FamilyCategory = Category.Of(BuiltInCategory.OST_StructuralFramingTags) });
            m.TagType = doc.AddElement(new FamilySymbol { Family = family, Name = "Mark" });
            m.Beam1 = Beam(doc, 0);
            m.Beam2 = Beam(doc, 5);

            // Set before TryInitialize, so the tagging configurations and the shared parameters
            // file are created under _root and are removed by Dispose.
            FramingConfigurationPathConfigUtils.SettingsFolder = _root;
            m.UiApp = new UIApplication(doc.Application) { ActiveUIDocument = new UIDocument(doc) };
            SmartTagsConfigManager.TryInitialize(m.UiApp, null, true);
            // The views carry the parameter that records their smart tags, as the panel's tag action binds it.
            doc.Application.SharedParametersFilename = Path.Combine(_root, "SharedParameters.txt");
            // An empty shared parameters file must exist before SmartTagsSharedParameters.Create
            // adds the parameters to it.
            File.WriteAllText(doc.Application.SharedParametersFilename, "");
            using (var t = new Transaction(doc, "mainSharedParams"))
            {
                t.Start();
                SmartTagsSharedParameters.Create(doc);
                t.Commit();
            }

            var details = new TaggingDetails { ViewType = ElementViewType.Left };
            // The template names the tag type by its element id written as text, together with the
            // family and type display name.
            details.TaggingTemplate.TaggingGUID = new TaggingGUID { GUID = m.TagType.Id.ToString(), Name = "Framing Tag : Mark" };
            details.PreferredPosition = new PreferredTagPosition
            {
                TagginRulePositionHorizontal = TagginRulePositionHorizontal.Middle,
                TagginRulePositionVertical = TagginRulePositionVertical.Top,
                AvoidTagOverlap = false,
            };
            // The rule selects members by group 6, and each of the two beams receives one tag
            // under it.
            var rule = new TaggingRule { Name = "Framing", GroupId = 6 };
            rule.TaggingDetails.Add(details);
            var config = new TaggingConfiguration { ConfigurationName = "Framing" };
            config.TaggingRules.Add(rule);
            // Saved after TryInitialize, so the configuration lands in the folder that
            // GetTaggingConfigs later reads.
            TaggingRepository.SaveTaggingConfig(config);
            return m;
        }

        // SmartTagsAsyncMainViewVM holds a WPF BitmapImage, so Mono can't load it: its tag and update
        // actions call AddSTags in an open transaction with these arguments (update passes the delete as
        // the callback), and its delete action is DeleteTagsInView.
        private static void AddSTags(Model m, Action doBeforeTagsCreation = null)
        {
            using (var t = new Transaction(m.Doc, "main"))
            {
                t.Start();
                // Only the active view is tagged; the optional callback runs inside this same
                // transaction before tags are created.
                SmartTagsConfigManager.AddSTags(new List<View> { m.Doc.ActiveView }, null, t, m.Doc, doBeforeTagsCreation);
                t.Commit();
            }
        }

        /// <summary>
        /// Runs as a command from the UI application and returns its Result, so the 3D test can
        /// check for Failed.
        /// </summary>
        private static Result DeleteTagsInView(Model m) => new DeleteTagsInView().Start(m.UiApp);

        /// <summary>
        /// Collects every tag in the document, whichever view owns it.
        /// </summary>
        private static IndependentTag[] Tags(Document doc) => doc.Elements.OfType<IndependentTag>().ToArray();

        [Fact]
        public void TryInitialize_points_the_tagging_configurations_at_the_documents_unit_folder()
        {
            var m = Build();

            // Exactly one configuration must be found, the one Build saved, which shows
            // TryInitialize reads from the redirected folder.
            Assert.Equal("Framing", TaggingRepository.GetTaggingConfigs().Single().ConfigurationName);
            Assert.Equal("Framing Tag : Mark", TaggingRepository.DocumentTagTypes[m.TagType.Id]);
        }

        [Fact]
        public void Opening_the_workshop_drawing_configuration_leaves_the_tagging_configurations_found()
        {
            var m = Build();

            // ShowWorkshopDrawingConfigW names the WPF window, which Mono can't load: what it runs before
            // the window opens.
            typeof(TelvaVia.Truss.AssemblyTT.RT.Workshop.ShowConfigcs).GetMethod("InitSmartDimensions", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static)
                .Invoke(null, new object[] { m.UiApp });
            SmartTagsConfigManager.TryInitialize(m.UiApp, null, true);

            // The dimensioning initialisation must not move the tagging configurations away from
            // the folder where "Framing" was saved.
            Assert.Equal("Framing", TaggingRepository.GetTaggingConfigs().Single().ConfigurationName);
        }

        [Fact]
        public void Tag_elements_in_view_places_one_tag_per_framing_member_at_the_rule_position_and_records_them()
        {
            var m = Build();

            AddSTags(m);

            var tags = Tags(m.Doc);
            // One tag per beam and no more; ordering by id makes the comparison independent of the
            // order of creation.
            Assert.Equal(new[] { m.Beam1.Id, m.Beam2.Id }, tags.Select(t => t.TaggedLocalElementId).OrderBy(id => id.Value));
            Assert.All(tags, t => Assert.Equal(m.TagType.Id, t.TypeId));
            Assert.All(tags, t => Assert.Equal(m.View.Id, t.OwnerViewId));
            // Top middle of the member (x 5, z 1), pushed up by the tag's height (0.4) out of the member.
            Assert.All(tags, t => Assert.Equal(5, t.TagHeadPosition.X, 9));
            Assert.All(tags, t => Assert.Equal(1.4, t.TagHeadPosition.Z, 9));
            // AddSTags commits its transaction, so no transaction is left open.
            Assert.Null(m.Doc.OpenTransaction);
            // The ids recorded on the view must match the placed tags one for one.
            var recorded = ViewTags.GetViewTags(m.View, ViewTagsKey).TagInstances.Select(x => x.TagId).OrderBy(x => x);
            Assert.Equal(tags.Select(t => t.Id.IntegerValue).OrderBy(x => x), recorded);
        }

        [Fact]
        public void Delete_tags_in_view_drops_a_tag_deleted_by_hand_and_removes_the_others_in_its_own_transaction()
        {
            var m = Build();
            AddSTags(m);
            var tags = Tags(m.Doc);
            using (var t = new Transaction(m.Doc, "by hand"))
            {
                t.Start();
                // Deleting one recorded tag by hand leaves a stale id in the view's record.
                m.Doc.Delete(tags[0].Id);
                t.Commit();
            }

            // The command must skip the stale id, delete the remaining tag and empty the record
            // without leaving a transaction open.
            DeleteTagsInView(m);

            Assert.Empty(Tags(m.Doc));
            Assert.Null(m.Doc.OpenTransaction);
            Assert.Empty(ViewTags.GetViewTags(m.View, ViewTagsKey).TagInstances);
            // Only tags are removed; the tagged beams stay in the document.
            Assert.Contains(m.Beam1.Id, m.Doc.Elements.Select(e => e.Id));
        }

        [Fact]
        public void Update_tags_in_view_deletes_the_old_tags_in_the_tagging_transaction_and_leaves_one_set()
        {
            var m = Build();
            AddSTags(m);
            var old = Tags(m.Doc).Select(t => t.Id).ToArray();

            // The delete runs as the callback inside the tagging transaction, so the old tags are
            // removed before the new ones are created.
            AddSTags(m, () => DeleteTagsInView(m));

            var tags = Tags(m.Doc);
            Assert.Equal(new[] { m.Beam1.Id, m.Beam2.Id }, tags.Select(t => t.TaggedLocalElementId).OrderBy(id => id.Value));
            // None of the earlier tag ids survive, and the view record now lists only the new set.
            Assert.DoesNotContain(tags, t => old.Contains(t.Id));
            Assert.Equal(tags.Select(t => t.Id.IntegerValue).OrderBy(x => x), ViewTags.GetViewTags(m.View, ViewTagsKey).TagInstances.Select(x => x.TagId).OrderBy(x => x));
        }

        [Fact]
        public void Delete_tags_in_view_refuses_3d_views_with_a_message()
        {
            var m = Build(new View3D());

            var result = DeleteTagsInView(m);

            Assert.Equal(Result.Failed, result);
            // The refusal is reported through a task dialog, and the test checks the shown
            // messages for its text.
            Assert.Contains(TaskDialog.Shown, s => s.Contains("can not tag in 3D views"));
        }

        [Fact]
        public void PlacePointInPrefferedElementEdgePosition_picks_the_point_its_rule_names()
        {
            var m = Build();
            var positioner = new PlacePointInPrefferedElementEdgePosition(m.Beam1, m.View);

            // Points come from Beam1's box (x 0..10, z 0..1, y 0): Left and Right give x 0 and 10,
            // and Middle and Center give x 5. Top and Bottom give z 1 and 0, and Middle and Center
            // give z 0.5.
            Assert.True(positioner.GetPoint(TagginRulePositionHorizontal.Left, TagginRulePositionVertical.Top).IsAlmostEqualTo(new XYZ(0, 0, 1)));
            Assert.True(positioner.GetPoint(TagginRulePositionHorizontal.Middle, TagginRulePositionVertical.Bottom).IsAlmostEqualTo(new XYZ(5, 0, 0)));
            Assert.True(positioner.GetPoint(TagginRulePositionHorizontal.Right, TagginRulePositionVertical.Middle).IsAlmostEqualTo(new XYZ(10, 0, 0.5)));
            Assert.True(positioner.GetPoint(TagginRulePositionHorizontal.Center, TagginRulePositionVertical.Center).IsAlmostEqualTo(new XYZ(5, 0, 0.5)));
        }
    }
}
