/*
 * Tests framing-tool parts one at a time: settings tab providers that choose image paths from
 * settings, geometry helpers (oriented boxes, ridge boxes, face filters), opening-frame services,
 * the custom-join repository cache, migration of old stud settings, view naming, cut sorting and
 * preview-image names. Frames are written onto a wall from the Wall helper with
 * TotalFrame.PersistOn and read back with FrameStorage.Load. Tests that change static state
 * (GLOBAL_STATE, the configuration root folder, the beams-cache type filter) save it first and
 * restore it in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using TelvaVia.CommonControls.Filtering.Implementations.Persistance;
using TelvaVia.Revit.Extentions.Calculate.Intersections;
using TelvaVia.Revit.FramingExtensions4D;
using TelvaVia.Revit.FramingExtensions4D.Classes.Bounding;
using TelvaVia.Revit.FramingExtensions4D.Classes.CNC.MarkingConfig.NamingRules;
using TelvaVia.Revit.FramingExtensions4D.Classes.DataClasses;
using TelvaVia.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig;
using TelvaVia.Revit.FramingExtensions4D.Classes.DataClasses.Opening;
using TelvaVia.Revit.FramingExtensions4D.Classes.DataClasses.Opening.Services;
using TelvaVia.Revit.FramingExtensions4D.Classes.Framing;
using TelvaVia.Revit.FramingExtensions4D.Classes.Framing.Bracing.BraceGroups.Modify;
using TelvaVia.Revit.FramingExtensions4D.Classes.Framing.Studs.Block;
using TelvaVia.Revit.FramingExtensions4D.Classes.Framing.Update;
using TelvaVia.Revit.FramingExtensions4D.Classes.Framing.Update.Openings;
using TelvaVia.Revit.FramingExtensions4D.Classes.Framing.Update.Openings.HeaderFrame;
using TelvaVia.Revit.FramingExtensions4D.Classes.Joins.CustomFramingJoins.Model;
using TelvaVia.Revit.FramingExtensions4D.Classes.Joins.CustomFramingJoins.ViewModel;
using TelvaVia.Revit.FramingExtensions4D.Classes.Selection.Filters.NonFrameElements;
using TelvaVia.Revit.FramingExtensions4D.Classes.Utils;
using TelvaVia.Revit.FramingExtensions4D.Forms;
using TelvaVia.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs;
using TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies;
using TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig;
using TelvaVia.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.OpeningModel.Configurations.LayeredTypes;
using TelvaVia.Revit.FramingExtensions4D.Classes.Mark;
using TelvaVia.WorkshopDrawings.TextNote;
using Xunit;
using UiSelectionFilter = Autodesk.Revit.UI.Selection.ISelectionFilter;

namespace TelvaVia.Tests
{
    public class FramingExtensionsTests
    {
        /// <summary>
        /// This relative prefix is shared by the expected image paths in the tab tests.
        /// </summary>
        private const string Tabs = @"..\Resources\Images\SM\Tabs\";

        // A 10 ft wall along X, 0.5 ft thick, 8 ft high, that can hold the frame of layer 0.
        private static Element Wall(Document doc)
        {
            var wall = doc.AddElement(new Element { Category = Category.Of(BuiltInCategory.OST_Walls), Name = "Wall" });
            wall.Location = new LocationCurve(Line.CreateBound(XYZ.Zero, new XYZ(10, 0, 0)));
            wall.BoundingBox = new BoundingBoxXYZ { Min = new XYZ(0, -0.25, 0), Max = new XYZ(10, 0.25, 8) };
            // This string parameter, named with the frame prefix and layer 0, is where PersistOn
            // stores the layer-0 frame and where FrameStorage.Load reads it.
            wall.AddParameter(FrameStorage.ParameterPrefix + "0", StorageType.String);
            return wall;
        }

        [Fact]
        public void Tree_window_refreshes_tab_images_from_the_settings_when_a_setting_changes()
        {
            var sas = new SmartAssembliesSettingsVM();
            var vm = new SmartAssembliesTreeWindowVM(sas);
            // Single also checks that exactly one cuts tab exists across all tree nodes.
            var cuts = vm.TreeNodes.SelectMany(n => n.TabsProvider).OfType<StandartCutsTabProvider>().Single();
            Assert.Equal(Tabs + "StandartCutsTL.png", cuts.TabInnerImage);

            // No RefreshTabImages call follows: the window view model is expected to update the
            // image itself when a setting changes.
            sas.JoinStandartCuts = true;
            Assert.Equal(Tabs + "StandartCutsTLJ.png", cuts.TabInnerImage);
            sas.PositioningRule = DimensionPositioningRules.NoRule;
            sas.JoinStandartAndNonStandartCuts = true;
            Assert.Equal(Tabs + "StandartCutsNSJALL.png", cuts.TabInnerImage);
        }

        [Fact]
        public void Note_positioning_image_takes_sides_only_with_underlines_and_in_fixed_order()
        {
            var sas = new SmartAssembliesSettingsVM();
            var tab = new NotePositioningTabProvider();
            var notes = sas.DimesnionPrioritys.NotePositioningSettings;
            // The underline sides and corner joining are set, but PutNoteUnderlines is still off,
            // so only the corner part shows in the name.
            notes.NoteUnderlineLeft = notes.NoteUnderlineTop = notes.JoinDimensionCorners = true;
            tab.RefreshTabImages(sas);
            Assert.Equal(Tabs + "NotePositioningC.png", tab.TabInnerImage);
            notes.PutNoteUnderlines = true;
            tab.RefreshTabImages(sas);
            // With underlines on, the sides are added as T then L, even though left was set first.
            Assert.Equal(Tabs + "NotePositioningTLC.png", tab.TabInnerImage);
        }

        [Fact]
        public void Openings_and_priority_images_follow_threshold_and_selected_priority()
        {
            var sas = new SmartAssembliesSettingsVM { CutIsOpeningIfBiggerThen = 4 };
            var openings = new OpeningsTabProvider();
            openings.RefreshTabImages(sas);
            Assert.Equal(Tabs + "OpeningsTLDC.png", openings.TabInnerImage);
            // Only the threshold changed between the two refreshes, and the image name changes
            // with it.
            sas.CutIsOpeningIfBiggerThen = 5;
            openings.RefreshTabImages(sas);
            Assert.Equal(Tabs + "OpeningsTLDO.png", openings.TabInnerImage);

            var priority = new DimensionPriorityTabProvider();
            sas.DimesnionPrioritys.Priority.Add(new TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.Priority.PriorityItemOnOff<TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.Priority.DimensionableItemType>(
                TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.Priority.DimensionableItemType.HostedSteelElements, true));
            priority.RefreshTabImages(sas);
            // Adding the hosted-steel priority is enough to change the side image.
            Assert.EndsWith(@"\TabSide\DimensionPrioritySideHE.png", priority.TabOutterImage);
        }

        [Fact]
        public void Rebar_rules_and_single_bar_images_use_the_rebar_settings()
        {
            var sas = new SmartAssembliesSettingsVM();
            sas.RebarSettings.CommonDimensioningInView.PositioningRule = RebarDimensionPositioningRules.BottomRight;
            sas.RebarSettings.CommonDimensioningInView.UseMaxDistance = true;
            var rules = new RebarDimRulesTabProvider();
            rules.RefreshTabImages(sas);
            Assert.EndsWith(@"\Tabs\DimRebarsRulesBRE.png", rules.TabInnerImage);

            // Both single-bar options are on, and each shows in the image name.
            sas.RebarSettings.SingleBarInView.DistancesBetweenRebars = true;
            sas.RebarSettings.SingleBarInView.IncludeHostElementFaces = true;
            var single = new RebarSingleBarInViewTabProvider();
            single.RefreshTabImages(sas);
            Assert.EndsWith(@"\Tabs\DimRebarsSingleHVDI.png", single.TabInnerImage);
        }

        [Fact]
        public void Split_and_hosted_rule_images_use_the_kept_copies()
        {
            var sas = new SmartAssembliesSettingsVM { HostedOnlyTotalDimensionSteel = true };
            sas.MainElementSplitOnEquality.SplitDimensionsOnEquality = true;
            var split = new MeSlitOnEqualityTabProvider();
            split.RefreshTabImages(sas);
            Assert.Equal(Tabs + "JointDimensionsJ.png", split.TabInnerImage);
            var rules = new HdDimensioningRulesTabProvider();
            rules.RefreshTabImages(sas);
            Assert.Equal(Tabs + "HDDimensioningRulesTLTD.png", rules.TabInnerImage);
        }

        [Fact]
        public void Hover_tab_builds_image_names_and_switches_folder_for_steel_floors()
        {
            // Both globals are saved as a tuple and put back in the finally block.
            var old = (GLOBAL_STATE.FRAME_HOST_TYPE, GLOBAL_STATE.TOOL_MATERIAL);
            try
            {
                const string root = "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\Images";
                var tab = new GenericMouseMoveChangeImageTabProviderBase("T", "Tab", root + "\\Tabs\\", "Sheet");
                GLOBAL_STATE.FRAME_HOST_TYPE = FrameHostType.FloorFrame;
                // A floor frame with steel material makes the provider swap "\Images" for
                // "\ImagesFloorMetal" in the root.
                GLOBAL_STATE.TOOL_MATERIAL = Autodesk.Revit.DB.Structure.StructuralMaterialType.Steel;
                // The hovered caption's DisplayImage, "A", is appended to the 2D image name; the
                // 3D outer image gets no suffix.
                tab.MouseEnterCommand.Execute(new TelvaVia.Revit.FramingExtensions4D.Forms.PartConfiguration.View.UiGroupCaption { DisplayImage = "A" });
                Assert.Equal(root.Replace("\\Images", "\\ImagesFloorMetal") + "\\Tabs\\Sheet_2D_A.png", tab.TabInnerImage);
                Assert.EndsWith("\\Tabs\\Sheet_3D.png", tab.TabOutterImage);
            }
            finally
            {
                (GLOBAL_STATE.FRAME_HOST_TYPE, GLOBAL_STATE.TOOL_MATERIAL) = old;
            }
        }

        [Fact]
        public void Oriented_box_of_a_beam_is_crossed_by_a_member_through_it_and_not_by_one_beside_it()
        {
            var doc = new Document();
            var symbol = doc.AddElement(new FamilySymbol());
            // The symbol's b and h give the beam a 0.5 x 1 ft section around its 10 ft location
            // line.
            symbol.SetParameter("b", 0.5);
            symbol.SetParameter("h", 1.0);
            var beam = doc.AddElement(new FamilyInstance { FacingOrientation = XYZ.BasisY });
            beam.Symbol = symbol;
            beam.Location = new LocationCurve(Line.CreateBound(XYZ.Zero, new XYZ(10, 0, 0)));

            var bounding = new OrientedBoundingBoxFromElement(beam);
            Assert.NotNull(bounding.GetBox());
            // This line crosses the beam at x=5 through its location line at z=0.
            Assert.True(bounding.IsIntersecting(Line.CreateBound(new XYZ(5, -2, 0), new XYZ(5, 2, 0)), symbol, XYZ.BasisX));
            // At z=3 the line passes above the 1 ft section, so it misses the box.
            Assert.False(bounding.IsIntersecting(Line.CreateBound(new XYZ(5, 2, 3), new XYZ(5, 4, 3)), symbol, XYZ.BasisX));

            var pillar = doc.AddElement(new FamilyInstance());
            // An instance with no symbol or location yields no box rather than throwing.
            Assert.Null(new OrientedBoundingBoxFromElement(pillar).GetBox());
        }

        [Fact]
        public void Reverse_service_flips_the_selected_openings_resolve_type_and_stores_the_frame()
        {
            var doc = new Document();
            new Transaction(doc, "Test").Start();
            var wall = Wall(doc);
            var window = doc.AddElement(new FamilyInstance { Category = Category.Of(BuiltInCategory.OST_Windows), HostId = wall.Id });
            var frame = new TotalFrame();
            // The opening refers to the window by UniqueId; this is how the service matches the
            // selection to the stored frame.
            frame.Openings.Add(new FrameOpening { Uid = window.UniqueId });
            frame.PersistOn(new FrameHost(wall), 0);
            var uiDoc = new UIDocument(doc);
            // The window is preselected, so the service uses this selection.
            uiDoc.Selection.SetElementIds(new List<ElementId> { window.Id });

            Assert.Equal(Result.Succeeded, new ReverseOpeningFrameEndIntersectionService(uiDoc).PromptToReverseDeleteType());
            // The service clears the selection once it has finished.
            Assert.Empty(uiDoc.Selection.GetElementIds());
            // The frame is read back from the wall, which shows that the changed setting was
            // stored and not only changed in memory.
            var stored = FrameStorage.Load(wall).Single().Openings.Single();
            Assert.Equal(OpeningFrameEndIntersectsResolveType.DeleteOpeningElements, stored.InstanceSettings.FrameEndIntersectionResolveType);
        }

        [Fact]
        public void Reverse_service_is_cancelled_when_the_openings_host_has_no_frame_or_the_pick_is_cancelled()
        {
            var doc = new Document();
            var wall = Wall(doc);
            var window = doc.AddElement(new FamilyInstance { Category = Category.Of(BuiltInCategory.OST_Windows), HostId = wall.Id });
            var uiDoc = new UIDocument(doc);
            uiDoc.Selection.SetElementIds(new List<ElementId> { window.Id });
            // No frame has been persisted on the wall in this test, and both calls return
            // Cancelled.
            Assert.Equal(Result.Cancelled, new ReverseOpeningFrameEndIntersectionService(uiDoc).PromptToReverseDeleteType());
            Assert.Equal(Result.Cancelled, new ReverseOpeningFrameEndIntersectionService(uiDoc).PromptToReverseDeleteType());
        }

        [Fact]
        public void Left_right_manager_is_single_only_for_one_segment_on_one_side()
        {
            // The arguments give one segment on one side and none on the other, which is the only
            // pattern that counts as single.
            Assert.True(new LeftRightManager(1, 0).IsTopOrBottomSegmentSingleOne());
            Assert.True(new LeftRightManager(0, 1).IsTopOrBottomSegmentSingleOne());
            Assert.False(new LeftRightManager(1, 1).IsTopOrBottomSegmentSingleOne());
            Assert.False(new LeftRightManager(2, 0).IsTopOrBottomSegmentSingleOne());
        }

        [Fact]
        public void Sloped_sill_header_manager_plains_existing_frames_and_restores_the_users_types()
        {
            var opening = new FrameOpening();
            opening.OpeningSill.SillType = OpeningSillType.S1Y0X;
            // The sill type is sloped; the header type is set so the test can show that it is left
            // alone.
            opening.OpeningHeader.HeaderType = OpeningHeaderType.L1Y0X0Y1Z;
            var manager = new SlopedSillHeaderManager(true, false, opening);

            // PreUpdate swaps the sloped sill for the plain S0Y0X type.
            manager.PreUpdate();
            Assert.Equal(OpeningSillType.S0Y0X, opening.OpeningSill.SillType);
            Assert.Equal(OpeningHeaderType.L1Y0X0Y1Z, opening.OpeningHeader.HeaderType);
            // PostUpdate puts back the type the user had chosen.
            manager.PostUpdate();
            Assert.Equal(OpeningSillType.S1Y0X, opening.OpeningSill.SillType);
        }

        [Fact]
        public void Bottom_ridge_updater_adds_a_box_around_each_ridge_node_to_the_given_openings()
        {
            var doc = new Document();
            var wall = Wall(doc);
            var frame = new TotalFrame();
            frame.CommonWallFrameInfo.StartToEndDirection = new XYZSerializable(XYZ.BasisX);
            // Only this node is marked as a ridge: it sits at x=5 and z=6 with size 0.5. The plain
            // profile node that follows does not get a box.
            frame.TopProfileNodes.Add(new BottomProfileNode { Point = new XYZSerializable(new XYZ(5, 0, 6)), IsRidge = true, Size = 0.5 });
            frame.TopProfileNodes.Add(new ProfileNode { Point = new XYZSerializable(new XYZ(0, 0, 8)) });
            var given = new OrientedXYZBox(XYZ.Zero, new XYZ(0, 1, 0), new XYZ(1, 0, 1), new XYZ(1, 1, 1), XYZ.BasisY, XYZ.BasisX, false);

            var updater = new BottomRidgeUpdater(new WallFramingManager(new FrameHost(wall), frame), new List<OrientedXYZBox> { given }, null);

            // The result holds the given box first, then one box for the single ridge node.
            Assert.Equal(2, updater.OpeningBoxes.Count);
            var ridge = updater.OpeningBoxes[1];
            Assert.True(ridge.IsIntersecting(new XYZ(5, 0, 0), new XYZ(5, 0, 8)));
            // With size 0.5 around x=5, the ridge box does not reach x=6.
            Assert.False(ridge.IsIntersecting(new XYZ(6, 0, 0), new XYZ(6, 0, 8)));
        }

        [Fact]
        public void Cached_custom_join_repository_reads_files_once_per_folder_and_drops_filtered_types()
        {
            string oldRoot = ConfigurationRepositoryPathUtils.RootFolder;
            var oldFilter = GLOBAL_SETTINGS.GlobalBeamsCache.LastSeenTypesFilter;
            string root = Path.Combine(Path.GetTempPath(), "customjoins-" + Guid.NewGuid());
            try
            {
                ConfigurationRepositoryPathUtils.RootFolder = root;
                // Only "Stud: 2x4" is allowed, so a 2x6 item in a stored join is filtered out.
                GLOBAL_SETTINGS.GlobalBeamsCache.LastSeenTypesFilter = new TypesFilter { AllowedTypes = { "Stud: 2x4" } };
                // The folder is laid out as root/FramingTools/CustomFramingJoins/<key>/<conf
                // prefix>; this path is what GetCachedRepository("T") reads.
                string folder = Path.Combine(root, "FramingTools", "CustomFramingJoins", "T", GLOBAL_PARAMETERS.CONF_PREFIX);
                Directory.CreateDirectory(folder);
                var vm = new CustomJoinVm();
                vm.Connection.Definition.Items.Add(new CustomJoinItemWithType { TypeDefinition = new SerializedTypeByDepth { FamilyName = "Stud", TypeName = "2x4" } });
                vm.Connection.Definition.Items.Add(new CustomJoinItemWithType { TypeDefinition = new SerializedTypeByDepth { FamilyName = "Stud", TypeName = "2x6" } });
                using (var s = File.Create(Path.Combine(folder, "a.xml")))
                    new XmlSerializer(typeof(CustomJoinVm)).Serialize(s, vm);
                // This file cannot be parsed; Single below shows it is skipped rather than
                // breaking the load.
                File.WriteAllText(Path.Combine(folder, "b.xml"), "not xml");

                var repo = CachedCustomJoinVmRepository.GetCachedRepository("T");
                var items = repo.Configurations.Single().Item.Connection.Definition.Items;
                Assert.Equal("2x4", items[0].TypeDefinition.TypeName);
                // The filtered type leaves the item in place but with its TypeDefinition set to
                // null.
                Assert.Null(items[1].TypeDefinition);
                // A second request with the same key returns the cached instance without reading
                // the folder again.
                Assert.Same(repo, CachedCustomJoinVmRepository.GetCachedRepository("T"));
            }
            finally
            {
                ConfigurationRepositoryPathUtils.RootFolder = oldRoot;
                GLOBAL_SETTINGS.GlobalBeamsCache.LastSeenTypesFilter = oldFilter;
                // Clearing the cache stops later tests from getting this repository for key "T".
                TelvaVia.Revit.FramingExtensions4D.Classes.Cache.GlobalCache.CacheManager.Clear();
                if (Directory.Exists(root)) Directory.Delete(root, true);
            }
        }

        [Fact]
        public void Form_old_settings_migrator_makes_one_centred_stud_with_the_old_type_and_turn()
        {
            var old = new VerticalStudsFrameInfo { FamilyName = "Stud", TypeName = "2x6", Depth = 0.5, Rotate180 = true, UseCoreData = true };
            // The old single-stud settings are turned into a join definition with one item.
            var connection = FormOldSettingsMigrator.Migrate(old);

            var item = connection.Definition.Items.Single();
            Assert.Equal(JoinItemPossition.Center, item.JoinItemDefinition.Position);
            Assert.Equal(1, item.JoinItemDefinition.Count);
            Assert.True(item.JoinItemDefinition.Rotate180);
            // UseCoreData in the old settings becomes DepthByLayer on the new item.
            Assert.True(item.JoinItemDefinition.DepthByLayer);
            var type = Assert.IsType<SerializedTypeByDepth>(item.TypeDefinition);
            Assert.Equal("2x6", type.TypeName);
            Assert.Equal(0.5, type.Depth);
        }

        [Fact]
        public void Brace_group_filter_takes_only_studs_of_a_brace_group_in_their_frame()
        {
            var doc = new Document();
            new Transaction(doc, "Test").Start();
            var wall = Wall(doc);
            var braced = doc.AddElement(new FamilyInstance());
            var loose = doc.AddElement(new FamilyInstance());
            var other = doc.AddElement(new FamilyInstance());
            // Both studs are hosted on the wall; other has no host parameter at all.
            braced.SetParameter(FrameStorage.HostParameter, wall.UniqueId);
            loose.SetParameter(FrameStorage.HostParameter, wall.UniqueId);
            var frame = new TotalFrame();
            // Only braced belongs to a brace group in the wall's frame, so loose fails the filter
            // even though it has the same host.
            frame.BracingGroups.Add(new BracingGroup { MemberUniqueIds = { braced.UniqueId } });
            frame.PersistOn(new FrameHost(wall), 0);

            // AllowAll accepts every element, so any rejection comes from the brace-group check.
            var filter = new BraceGroupElementSelectionFilter(new AllowAll());
            Assert.True(filter.AllowElement(braced));
            Assert.False(filter.AllowElement(loose));
            Assert.False(filter.AllowElement(other));
        }

        [Fact]
        public void Face_direction_filter_takes_faces_parallel_to_the_direction_either_way()
        {
            var doc = new Document();
            var box = doc.AddElement(new Element { BoundingBox = new BoundingBoxXYZ { Min = XYZ.Zero, Max = new XYZ(1, 1, 1) } });
            var faces = box.GetBoxSolid().Faces;
            var filter = new LocationLineBasedElementFaceByDirection(doc, XYZ.BasisX);

            // On a box solid, faces 0 and 1 are the ±X pair and face 2 is not; both X faces pass,
            // since either way along the direction counts.
            Assert.True(filter.AllowReference(faces.get_Item(0).Reference, null));
            Assert.True(filter.AllowReference(faces.get_Item(1).Reference, null));
            Assert.False(filter.AllowReference(faces.get_Item(2).Reference, null));
            // A reference to the element itself, not to one of its faces, is rejected.
            Assert.False(filter.AllowReference(new Reference(box), null));
        }

        [Fact]
        public void View_name_takes_the_next_free_number_and_logs_when_all_five_are_taken()
        {
            var doc = new Document();
            new Transaction(doc, "Test").Start();
            // An existing view named "Wall" takes the base name, so the next free name is "Wall1".
            new View(doc) { Name = "Wall" };
            var view = new View(doc) { Name = "v" };
            Assert.True(new TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.ViewConfigItem().SetViewName(view, "Wall", "", true));
            Assert.Equal("Wall1", view.Name);

            // Wall, Wall1 and these three take all five names, so naming must fail.
            foreach (var n in new[] { "Wall2", "Wall3", "Wall4" }) new View(doc) { Name = n };
            var last = new View(doc) { Name = "w" };
            // Init resets the error log, so Single sees only this test's entry.
            TelvaVia.Revit.FramingExtensions4D.Forms.AssemblyErrorReport.AssemblyErrorLoger.Init();
            Assert.False(new TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.ViewConfigItem().SetViewName(last, "Wall", "", true));
            // On failure the view keeps its old name.
            Assert.Equal("w", last.Name);
            Assert.Equal(TelvaVia.Revit.FramingExtensions4D.Forms.AssemblyErrorReport.ReportItemType.SettingAssemblyViewNameFailed,
                TelvaVia.Revit.FramingExtensions4D.Forms.AssemblyErrorReport.AssemblyErrorLoger.Items.Single().Type);
            // Called without the last two arguments, the call still returns false.
            Assert.False(new TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.ViewConfigItem().SetViewName(last, "Wall"));
        }

        /// <summary>
        /// Accepts every element and no reference; the brace-group test uses it as the inner
        /// filter.
        /// </summary>
        private class AllowAll : UiSelectionFilter
        {
            public bool AllowElement(Element elem) => true;
            public bool AllowReference(Reference reference, XYZ position) => false;
        }

        [Fact]
        public void Cut_sorter_allows_a_position_sharing_an_included_side_and_no_excluded_one()
        {
            // Left and Right are included and Top is excluded; a position needs at least one
            // included side and no excluded side.
            var item = new CutSorterConfigItem(PositionType.Left | PositionType.Right, PositionType.Top);
            Assert.True(item.Allow(PositionType.Left));
            Assert.False(item.Allow(PositionType.Left | PositionType.Top));
            Assert.False(item.Allow(PositionType.Bottom));
            // With nothing included, no position can be allowed.
            Assert.False(new CutSorterConfigItem(PositionType.None, PositionType.None).Allow(PositionType.Left));
        }

        [Fact]
        public void Preview_image_takes_the_log_or_floor_family_and_falls_back_to_the_node_preview()
        {
            // The log variant of the wall tree gives names prefixed with "Log".
            var log = TreeNodesInfoVM.GetLogInfo(FrameHostType.WallFrame);
            Assert.Equal("LogWindowFraming_King_Studs", log.GetPreviewImage("OpeningFraming", StudType.KingStud));
            Assert.Equal("LogNogging", log.GetPreviewImage("Nogging", StudType.NoggingStud));

            var floor = new TreeNodesInfoVM(FrameHostType.FloorFrame);
            Assert.Equal("FloorWallFraming_Bottom_Plate_Cut", floor.GetPreviewImage("Bottom_Plate_Cut", StudType.BottomStud));
            // Under a floor frame, a sill stud in door framing is shown with the window-framing
            // sill image.
            Assert.Equal("FloorWindowFraming_Sill", floor.GetPreviewImage("DoorFraming", StudType.SillStud));
            Assert.Equal("FloorDoorFraming", floor.GetPreviewImage("DoorFraming", StudType.BottomCripleStud));
            // Here the node name gives the fallback preview, "FloorOpeningFrame".
            Assert.Equal("FloorOpeningFrame", floor.GetPreviewImage("WindowFraming", StudType.BottomStud));
        }
    }
}
