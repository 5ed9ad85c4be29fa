/*
 * Holds the descriptors for every node of a configuration tree, one TreeNodeInfoVM per section
 * with a caption, a pack URI icon, a preview image key, a TAG and a visibility flag, and pushes
 * them onto tab entries of type NameIRuleParameterProviderExtended. The fields start with
 * wall-frame defaults. The parameterless constructor localizes captions from GLOBAL_STATE, and the
 * ft constructor swaps in the floor variant from GetFloorInfo for any non-wall host. The static
 * factories build on each other, log first, then siding, then vertical siding or batten, each
 * overwriting icons, preview keys, captions and visibility and setting Ct. Ct and Ft must be
 * settled before SetTo, GetPreviewImage or SetTabNames run, because preview keys come from both
 * and tab names from Ct. Several visibility rules also read the concrete-tool state and
 * GLOBAL_SETTINGS.OPEN_ALL_TREE at the moment they are called.
 */
namespace TelvaVia.Revit.FramingExtensions4D.Forms
{
    using System;
    using System.Linq;

    using TelvaVia.Revit.FramingExtensions4D.Classes;
    using TelvaVia.Revit.FramingExtensions4D.Classes.DataClasses;
    using TelvaVia.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig;
    using TelvaVia.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.Config;
    using TelvaVia.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.ViewModel;
    using TelvaVia.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.ViewModel.Noggings;
    using TelvaVia.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.ViewModel.Openings;
    using TelvaVia.Revit.FramingExtensions4D.Classes.Mark;
    using TelvaVia.Revit.FramingExtensions4D.Classes.Utils;
    using TelvaVia.Revit.FramingExtensions4D.Forms.RP;
    using TelvaVia.Revit.WPFStyles.ObservableCollections;

    using global::Autodesk.Revit.DB.Structure;

    /// <summary>
    /// The tree nodes info vm.
    /// </summary>
    public class TreeNodesInfoVM
    {
        /// <summary>
        /// The _commonSettings.
        /// </summary>
        #region Fields RelatedToParam

        private TreeNodeInfoVM _commonSettings =
            new TreeNodeInfoVM(
                FramingLocalizationUtils.GetString("globalCaptionCommonSettings", ""),
                "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Common_Settings.png"
                , "CommonSettings",
                "WallFrame");

        /// <summary>
        /// The _wallFraming.
        /// </summary>
        private TreeNodeInfoVM _wallFraming = new TreeNodeInfoVM(
            "Wall Framing",
            "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Common_Settings.png",
            "WallFraming",
            "OpeningFrame");

        /// <summary>
        /// The _windowFraming.
        /// </summary>
        private TreeNodeInfoVM _windowFraming =
            new TreeNodeInfoVM(
                FramingLocalizationUtils.GetString("globalCaptionWindowFraming", ""),
                "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Window_Framing.png",
                "WindowFraming",
                "OpeningFrame");

        /// <summary>
        /// The _doorFraming.
        /// </summary>
        private TreeNodeInfoVM _doorFraming = new TreeNodeInfoVM(
            FramingLocalizationUtils.GetString("globalCaptionDoorFraming", ""),
            "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Door_Framing.png",
            "DoorFraming",
            "DoorFraming");

        /// <summary>
        /// The _openingFraming.
        /// </summary>
        private TreeNodeInfoVM _openingFraming = new TreeNodeInfoVM(
            FramingLocalizationUtils.GetString("globalCaptionOpeningFraming", ""),
            "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Opening_Framing.png",
            "OpeningFraming",
            "OpeningFrame");

        /// <summary>
        /// The _lConnection.
        /// </summary>
        private TreeNodeInfoVM _lConnection = new TreeNodeInfoVM(
            "L Connection",
            "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\L_Connections.png",
            "LConnection",
            "OpeningFrame");

        /// <summary>
        /// The _tConnection.
        /// </summary>
        private TreeNodeInfoVM _tConnection = new TreeNodeInfoVM(
            "T Connection",
            "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\T_Connections.png",
            "TConnection",
            "OpeningFrame");

        /// <summary>
        /// The _fConnection.
        /// </summary>
        private TreeNodeInfoVM _fConnection =
            new TreeNodeInfoVM(
                FramingLocalizationUtils.GetString("globalCaptionFreeEndConnection", ""),
                "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Free_End_Connection.png",
                "FConnection",
                "OpeningFrame");

        /// <summary>
        /// The _vConnection.
        /// </summary>
        private TreeNodeInfoVM _vConnection = new TreeNodeInfoVM(
            FramingLocalizationUtils.GetString("globalCaptionVConnectionTree", ""),
            "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\V_Connections.png",
            "VConnection",
            "OpeningFrame");

        /// <summary>
        /// The _ridge.
        /// </summary>
        private TreeNodeInfoVM _ridge = new TreeNodeInfoVM(
            FramingLocalizationUtils.GetString("globalCaptionRidgeStud", ""),
            "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Ridge.png",
            "Ridge",
            "OpeningFrame");

        /// <summary>
        /// The _nogging.
        /// </summary>
        private TreeNodeInfoVM _nogging =
            new TreeNodeInfoVM(
                FramingLocalizationUtils.GetString("globalCaptionNogging1", ""),
                "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Noging.png",
                "Nogging", "Nogging");

        /// <summary>
        /// The _nogging 2.
        /// </summary>
        private TreeNodeInfoVM _nogging2 =
            new TreeNodeInfoVM(
                FramingLocalizationUtils.GetString("globalCaptionNogging2", ""),
                "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Noging.png",
                "Nogging", "Bridging");

        /// <summary>
        /// The _vertical nogging.
        /// </summary>
        private TreeNodeInfoVM _verticalNogging = new TreeNodeInfoVM(
            FramingLocalizationUtils.GetString("globalCaptionVerticalNoggingTree", ""),
            "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\SecondaryNoging.png",
            "Nogging",
            "SecondaryNoggingNotAlternating");

        /// <summary>
        /// The _cut openings.
        /// </summary>
        private TreeNodeInfoVM _cutOpenings = new TreeNodeInfoVM(
            FramingLocalizationUtils.GetString("tabHorizontalServiceHoles", ""),
            "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\CutOpenings.png",
            "Nogging",
            "HorizontalServiceHoles");

        /// <summary>
        /// The _hor additional elements.
        /// </summary>
        private TreeNodeInfoVM _horAdditionalElements = new TreeNodeInfoVM(
            FramingLocalizationUtils.GetString("treeHorizontalAdditionalElements", ""),
            "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\AddHor.png",
            "Nogging",
            "AddHorElement");

        /// <summary>
        /// The _vert holes elements.
        /// </summary>
        private TreeNodeInfoVM _vertHolesElements = new TreeNodeInfoVM(
            FramingLocalizationUtils.GetString("tabVerticalServiceHoles", ""),
            "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\VerticalHoles.png",
            "Nogging",
            "AddVerHoles");

        /// <summary>
        /// The _details on stud.
        /// </summary>
        private TreeNodeInfoVM _detailsOnStud = new TreeNodeInfoVM(
            FramingLocalizationUtils.GetString("tabDetailsOnStud", ""),
            "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\VerticalHoles.png",
            "Nogging",
            "AddDetailsonHorizontal");

        /// <summary>
        /// The _details on hor elements.
        /// </summary>
        private TreeNodeInfoVM _detailsOnHorElements = new TreeNodeInfoVM(
            FramingLocalizationUtils.GetString("tabDetailsOnHorizontal", ""),
            "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\DetailsOnHorizontal.png",
            "Nogging",
            "AddDetailsonHorizontal");

        /// <summary>
        /// The _ver additional elements.
        /// </summary>
        private TreeNodeInfoVM _verAdditionalElements = new TreeNodeInfoVM(
            FramingLocalizationUtils.GetString("globalCaptionAdditionalStud", ""),
            "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\AddVer.png",
            "Nogging",
            "AddVerElement");

        /// <summary>
        /// The _brace.
        /// </summary>
        private TreeNodeInfoVM _brace = new TreeNodeInfoVM(
            FramingLocalizationUtils.GetString("globalCaptionBracing", ""),
            "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Bracing.png",
            "Brace","Bracing");
        #endregion

        /// <summary>
        /// The _ft.
        /// </summary>
        #region Fields
        private FrameHostType _ft = FrameHostType.FloorFrame;

        /// <summary>
        /// The ct.
        /// </summary>
        private ConfigurationType ct;
        #endregion
        #region Public Property
        /// <summary>
        /// Gets or sets the ft.
        /// </summary>
        public FrameHostType Ft
        {
            // Ft is read by GetPreviewImage, where a Wood configuration gets the Floor prefix only
            // when Ft is not WallFrame. The ft constructor assigns it first, but for any non-wall
            // value the later SetTo from GetFloorInfo overwrites it with FloorFrame. A caller that
            // asks for some other non-wall host therefore reads FloorFrame afterwards.
            get
            {
                return this._ft;
            }

            set
            {
                this._ft = value;
            }
        }

        /// <summary>
        /// Gets or sets the ct.
        /// </summary>
        public ConfigurationType Ct
        {
            // Ct stays at the enum default for instances built with the parameterless constructor
            // or with WallFrame. Only the factories assign it, plus the floor copy in the ft
            // constructor, which brings Wood. GetPreviewImage and SetTabNames both read it, so set
            // it before calling either of them.
            get
            {
                return this.ct;
            }

            set
            {
                this.ct = value;
            }
        }

        /// <summary>
        /// The common settings.
        /// </summary>
        public TreeNodeInfoVM CommonSettings
        {
            // The node setters only replace the stored value and raise no notification, since this
            // class implements no change-notification interface. SetTo(TreeNodesInfoVM) relies on
            // them to move every node from one instance to another.
            get
            {
                return this._commonSettings;
            }

            set
            {
                this._commonSettings = value;
            }
        }

        /// <summary>
        /// The wall framing.
        /// </summary>
        public TreeNodeInfoVM WallFraming
        {
            get
            {
                return this._wallFraming;
            }

            set
            {
                this._wallFraming = value;
            }
        }

        /// <summary>
        /// The window framing.
        /// </summary>
        public TreeNodeInfoVM WindowFraming
        {
            get
            {
                return this._windowFraming;
            }

            set
            {
                this._windowFraming = value;
            }
        }

        /// <summary>
        /// The door framing.
        /// </summary>
        public TreeNodeInfoVM DoorFraming
        {
            get
            {
                return this._doorFraming;
            }

            set
            {
                this._doorFraming = value;
            }
        }

        /// <summary>
        /// The opening framing.
        /// </summary>
        public TreeNodeInfoVM OpeningFraming
        {
            get
            {
                return this._openingFraming;
            }

            set
            {
                this._openingFraming = value;
            }
        }

        /// <summary>
        /// The l connection.
        /// </summary>
        public TreeNodeInfoVM LConnection
        {
            get
            {
                return this._lConnection;
            }

            set
            {
                this._lConnection = value;
            }
        }

        /// <summary>
        /// The t connection.
        /// </summary>
        public TreeNodeInfoVM TConnection
        {
            get
            {
                return this._tConnection;
            }

            set
            {
                this._tConnection = value;
            }
        }

        /// <summary>
        /// The f connection.
        /// </summary>
        public TreeNodeInfoVM FConnection
        {
            get
            {
                return this._fConnection;
            }

            set
            {
                this._fConnection = value;
            }
        }

        /// <summary>
        /// The v connection.
        /// </summary>
        public TreeNodeInfoVM VConnection
        {
            get
            {
                return this._vConnection;
            }

            set
            {
                this._vConnection = value;
            }
        }

        /// <summary>
        /// The ridge.
        /// </summary>
        public TreeNodeInfoVM Ridge
        {
            get
            {
                return this._ridge;
            }

            set
            {
                this._ridge = value;
            }
        }

        /// <summary>
        /// The nogging.
        /// </summary>
        public TreeNodeInfoVM Nogging
        {
            // Nogging backs two tab tags in SetTo. Rows tagged Nogging and rows tagged Bridging
            // both receive this node's caption, icon and visibility.
            get
            {
                return this._nogging;
            }

            set
            {
                this._nogging = value;
            }
        }

        /// <summary>
        /// The nogging 2.
        /// </summary>
        public TreeNodeInfoVM Nogging2
        {
            // Nogging2 likewise backs the Nogging2 and Bridging2 tab tags. The ft constructor
            // resets its preview key to Bridging for every material, after any Floor prefixing
            // done by GetFloorInfo.
            get
            {
                return this._nogging2;
            }

            set
            {
                this._nogging2 = value;
            }
        }

        /// <summary>
        /// The vertical nogging.
        /// </summary>
        public TreeNodeInfoVM VerticalNogging
        {
            get
            {
                return this._verticalNogging;
            }

            set
            {
                this._verticalNogging = value;
            }
        }

        /// <summary>
        /// Gets or sets the cut openings.
        /// </summary>
        public TreeNodeInfoVM CutOpenings
        {
            get
            {
                return this._cutOpenings;
            }

            set
            {
                this._cutOpenings = value;
            }
        }

        /// <summary>
        /// The hor additional elements.
        /// </summary>
        public TreeNodeInfoVM HorAdditionalElements
        {
            get
            {
                return this._horAdditionalElements;
            }

            set
            {
                this._horAdditionalElements = value;
            }
        }

        /// <summary>
        /// Gets or sets the vert holes elements.
        /// </summary>
        public TreeNodeInfoVM VertHolesElements
        {
            // SetTo looks this node up under the tab tag VerHoleElements, not VertHolesElements.
            // SetTabNames skips tabs with that tag entirely.
            get
            {
                return this._vertHolesElements;
            }

            set
            {
                this._vertHolesElements = value;
            }
        }

        /// <summary>
        /// The details on stud.
        /// </summary>
        public TreeNodeInfoVM DetailsOnStud
        {
            // In the wall defaults DetailsOnStud carries the VerticalHoles.png icon and shares its
            // fourth constructor argument, AddDetailsonHorizontal, with DetailsOnHorElements.
            // GetFloorInfo gives both nodes the floor DetailsOnHorizontal.png icon but separate
            // floor captions.
            get
            {
                return this._detailsOnStud;
            }

            set
            {
                this._detailsOnStud = value;
            }
        }

        /// <summary>
        /// Gets or sets the details on hor elements.
        /// </summary>
        public TreeNodeInfoVM DetailsOnHorElements
        {
            get
            {
                return this._detailsOnHorElements;
            }

            set
            {
                this._detailsOnHorElements = value;
            }
        }

        /// <summary>
        /// The ver additional elements.
        /// </summary>
        public TreeNodeInfoVM VerAdditionalElements
        {
            get
            {
                return this._verAdditionalElements;
            }

            set
            {
                this._verAdditionalElements = value;
            }
        }

        /// <summary>
        /// The brace.
        /// </summary>
        public TreeNodeInfoVM Brace
        {
            // Brace is hidden by the log and nailer factories. From GetSidingInfo onward its
            // visibility comes from IsBraceVisible, and the vertical siding and batten factories
            // inherit that value.
            get
            {
                return this._brace;
            }

            set
            {
                this._brace = value;
            }
        }
        #endregion
        #region Constructor
        /// <summary>
        ///  Initializes a new instance of the <see cref="TreeNodesInfoVM"/> class.
        ///  The tree nodes info vm.
        /// </summary>
        /// <param name="ft">
        /// The ft.
        /// </param>
        /// <param name="mt">
        /// The material.
        /// </param>
        public TreeNodesInfoVM(FrameHostType ft, StructuralMaterialType mt = StructuralMaterialType.Wood)
            : this()
        {
            // Ft is assigned before the floor copy, so a WallFrame request keeps it. For any other
            // host the SetTo below replaces both Ft and Ct with the floor instance's FloorFrame
            // and Wood.
            this.Ft = ft;
            // Any host other than WallFrame is treated as a floor here. GetFloorInfo builds a
            // separate instance through the parameterless constructor, so there is no recursion
            // back into this constructor, and SetTo then copies that instance's nodes together
            // with its Ct and Ft into this one.
            if (ft != FrameHostType.WallFrame)
            {
                GetFloorInfo().SetTo(this);
            }


            // After the floor copy the _nogging and _nogging2 fields hold the floor nodes, because
            // SetTo assigns through the Nogging and Nogging2 property setters. The steel overrides
            // below therefore land on whichever nodes are current.
            if (mt == StructuralMaterialType.Steel)
            {
                this._nogging.ResourceImage =
               "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Bridging.png";
                // For steel, the horizontal nogging node gets the Bridging.png icon and the
                // Bridging preview key. On a floor this replaces the Floor-prefixed key that
                // GetFloorInfo set.
                this._nogging.TAG = "Nogging";
                this._nogging.PreviewResourceImage = "Bridging";

                this._nogging2.ResourceImage =
                    "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Bridging.png";
                this._nogging2.TAG = "Nogging";
            }

            // This assignment runs for every material and host, so Nogging2 always leaves this
            // constructor with the Bridging preview key. On floors that replaces the key
            // GetFloorInfo had prefixed with Floor.
            this._nogging2.PreviewResourceImage = "Bridging";


            // This runs after the steel branch so that on non-wall hosts the floor icons win. A
            // steel floor ends with FloorFrame\Noging.png and FloorFrame\ContinuousNoging.png,
            // while its Bridging preview keys stay.
            if (ft != FrameHostType.WallFrame)
            {
                this._nogging.ResourceImage =
              "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\FloorFrame\\Noging.png";

                this._nogging2.ResourceImage =
               "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\FloorFrame\\ContinuousNoging.png";

            }
        }

        /// <summary>
        ///  Initializes a new instance of the <see cref="TreeNodesInfoVM"/> class.
        /// </summary>
        public TreeNodesInfoVM()
        {
            // The caption of the main framing node is the host string from GLOBAL_STATE, a space
            // and the localized Framing word. It is read at construction, so an instance built
            // before the global state changes keeps the old caption.
            this._wallFraming.DisplayName = GLOBAL_STATE.GetFrameHostString() + " " + FramingLocalizationUtils.GetString("globalCaptionFraming");
            // For roofs the composed caption is replaced by a dedicated localized roof caption.
            if (GLOBAL_STATE.IsRoof())
            {

                this._wallFraming.DisplayName = FramingLocalizationUtils.GetString("globalCaptionStudTopBottomPlateTreeNodeTextRoof");
            }

            // The literal L and T connection captions from the field initializers are replaced
            // here with localized strings. VConnection is set from the same key its initializer
            // already used, and FConnection switches to a different key.
            this.LConnection.DisplayName = FramingLocalizationUtils.GetString("globalCaptionLConnection");
            this.TConnection.DisplayName = FramingLocalizationUtils.GetString("globalCaptionTConnection");
            this.VConnection.DisplayName = FramingLocalizationUtils.GetString("globalCaptionVConnectionTree");
            this.FConnection.DisplayName = FramingLocalizationUtils.GetString("globalCaptionFConnection");
        }

        #endregion
        #region Public methods
        /// <summary>
        /// The get floor info.
        /// </summary>
        /// <returns>
        /// The <see cref="TreeNodesInfoVM"/>.
        /// </returns>
        public static TreeNodesInfoVM GetFloorInfo()
        {
            // Starts from the wall defaults through the parameterless constructor and rewrites
            // them for floors. The ft constructor calls this for every non-wall host, so a change
            // here reaches every instance built through that constructor with such a host.
            var result = new TreeNodesInfoVM();

            // Ft and Ct are fixed to FloorFrame and Wood whatever host the caller asked for, and
            // SetTo carries both into the target instance.
            result.Ft = FrameHostType.FloorFrame;
            result.Ct = ConfigurationType.Wood;

            // Each node's icon is switched to the pack URI of a file with the same name under the
            // FloorFrame image folder.
            result.CommonSettings.ResourceImage =
                "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\FloorFrame\\Common_Settings.png";
            result.WallFraming.ResourceImage =
                "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\FloorFrame\\Wall_Framing.png";
            result.WindowFraming.ResourceImage =
                "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\FloorFrame\\Window_Framing.png";
            result.DoorFraming.ResourceImage =
                "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\FloorFrame\\Door_Framing.png";
            result.OpeningFraming.ResourceImage =
                "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\FloorFrame\\Opening_Framing.png";
            result.LConnection.ResourceImage =
                "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\FloorFrame\\L_Connections.png";
            result.TConnection.ResourceImage =
                "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\FloorFrame\\T_Connections.png";
            result.FConnection.ResourceImage =
                "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\FloorFrame\\Free_End_Connection.png";
            result.VConnection.ResourceImage =
                "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\FloorFrame\\V_Connections.png";
            result.Ridge.ResourceImage =
                "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\FloorFrame\\Ridge.png";

            // Nogging2 and VerticalNogging both get ContinuousNoging.png here, while Nogging keeps
            // a plain Noging.png from the floor folder.
            result.Nogging.ResourceImage =
                "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\FloorFrame\\Noging.png";
            result.Nogging2.ResourceImage =
                "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\FloorFrame\\ContinuousNoging.png";
            result.VerticalNogging.ResourceImage =
                "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\FloorFrame\\ContinuousNoging.png";

            result.Brace.ResourceImage =
                "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\FloorFrame\\Bracing.png";

            result.HorAdditionalElements.ResourceImage =
                "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\FloorFrame\\AddHor.png";
            result.VerAdditionalElements.ResourceImage =
                "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\FloorFrame\\AddVer.png";
            result.CutOpenings.ResourceImage =
                "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\FloorFrame\\CutOpenings.png";
            result.DetailsOnHorElements.ResourceImage =
                "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\FloorFrame\\DetailsOnHorizontal.png";
            result.DetailsOnStud.ResourceImage =
                "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\FloorFrame\\DetailsOnHorizontal.png";
            result.VertHolesElements.ResourceImage =
                "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\FloorFrame\\VerticalHoles.png";

            // CommonSettings gets an explicit floor preview key, and it is not part of the Floor
            // prefix list further down.
            result.CommonSettings.PreviewResourceImage = "FloorWallFrame";
            // Captions that differ on floors are looked up under their floor-specific localization
            // keys. VerAdditionalElements gets the same key its initializer used, without the
            // extra empty argument.
            result.VerAdditionalElements.DisplayName = FramingLocalizationUtils.GetString("globalCaptionAdditionalStud");
            result.DetailsOnStud.DisplayName = FramingLocalizationUtils.GetString("tabDetailsOnStudFloor");
            result.DetailsOnHorElements.DisplayName = FramingLocalizationUtils.GetString("tabDetailsOnHorizontalFloor");
            result.CutOpenings.DisplayName = FramingLocalizationUtils.GetString("tabHorizontalServiceHolesFloor");
            result.VertHolesElements.DisplayName = FramingLocalizationUtils.GetString("tabVerticalServiceHolesFloor");

            
            // Floor trees show window framing and the ridge but hide door framing and the L, T and
            // V connections. Nodes not listed here keep whatever IsVisible value they started
            // with.
            result.WindowFraming.IsVisible = true;
            result.DoorFraming.IsVisible = false;
            result.Ridge.IsVisible = true;
            result.LConnection.IsVisible = false;
            result.TConnection.IsVisible = false;
            result.VConnection.IsVisible = false;
            result.Ridge.DisplayName = FramingLocalizationUtils.GetString("globalCaptionRidgeStudFloor");

            // Preview keys are derived by prefixing the existing key with Floor, so a key of
            // OpeningFrame becomes FloorOpeningFrame. GetPreviewImage builds its keys with the
            // same Floor prefix for Wood floors, which keeps the stored keys and the computed ones
            // in one naming scheme.
            string floor = "Floor";
            result.WallFraming.PreviewResourceImage = floor + result.WallFraming.PreviewResourceImage;
            result.WindowFraming.PreviewResourceImage = floor + result.WindowFraming.PreviewResourceImage;
            result.DoorFraming.PreviewResourceImage = floor + result.DoorFraming.PreviewResourceImage;
            result.OpeningFraming.PreviewResourceImage = floor + result.OpeningFraming.PreviewResourceImage;
            result.LConnection.PreviewResourceImage = floor + result.LConnection.PreviewResourceImage;
            result.TConnection.PreviewResourceImage = floor + result.TConnection.PreviewResourceImage;
            result.FConnection.PreviewResourceImage = floor + result.FConnection.PreviewResourceImage;
            result.VConnection.PreviewResourceImage = floor + result.VConnection.PreviewResourceImage;
            result.Ridge.PreviewResourceImage = floor + result.Ridge.PreviewResourceImage;
            result.Nogging.PreviewResourceImage = floor + result.Nogging.PreviewResourceImage;
            result.Nogging2.PreviewResourceImage = floor + result.Nogging2.PreviewResourceImage;
            result.VerticalNogging.PreviewResourceImage = floor + result.VerticalNogging.PreviewResourceImage;
            result.Brace.PreviewResourceImage = result.Brace.PreviewResourceImage;

            return result;
        }

        /// <summary>
        /// The get log info.
        /// </summary>
        /// <returns>
        /// The <see cref="TreeNodesInfoVM"/>.
        /// </returns>
        public static TreeNodesInfoVM GetLogInfo(FrameHostType ft)
        {
            // Log trees start from a wall instance with the default Wood material, so neither the
            // floor copy nor the steel overrides in the ft constructor apply. The result is then
            // reshaped with icons from the Log image folder.
            var result = new TreeNodesInfoVM(FrameHostType.WallFrame);

            // WoodLog makes GetPreviewImage use the Log prefix, the same prefix it uses for
            // Siding.
            result.Ct = ConfigurationType.WoodLog;

            // CommonSettings uses the LogWallFrame preview key, while most other nodes are pointed
            // at LogOpeningFrame below.
            result.CommonSettings.ResourceImage =
                "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Log\\Common_Settings.png";
            result.CommonSettings.PreviewResourceImage = "LogWallFrame";

            result.WallFraming.ResourceImage =
                "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Log\\Wall_Framing.png";
            result.WindowFraming.ResourceImage =
                "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Log\\Window_Framing.png";
            result.WindowFraming.PreviewResourceImage = "LogOpeningFrame";
            result.DoorFraming.ResourceImage =
                "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Log\\Door_Framing.png";
            result.DoorFraming.PreviewResourceImage = "LogOpeningFrame";
            result.OpeningFraming.ResourceImage =
                "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Log\\Opening_Framing.png";
            result.OpeningFraming.PreviewResourceImage = "LogOpeningFrame";
            result.LConnection.ResourceImage =
                "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Log\\L_Connections.png";
            result.TConnection.ResourceImage =
                "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Log\\T_Connections.png";
            result.FConnection.ResourceImage =
                "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Log\\Free_End_Connection.png";
            result.VConnection.ResourceImage =
                "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Log\\V_Connections.png";
            result.Ridge.ResourceImage =
                "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Log\\Ridge.png";

            // All three nogging nodes share the LogOpeningFrame preview key, so they show one
            // common preview.
            result.Nogging.PreviewResourceImage = "LogOpeningFrame";
            result.Nogging.ResourceImage =
                "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Log\\Noging.png";
            result.Nogging2.PreviewResourceImage = "LogOpeningFrame";
            result.Nogging2.ResourceImage =
                "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Log\\Noging.png";
            result.VerticalNogging.PreviewResourceImage = "LogOpeningFrame";
            result.VerticalNogging.ResourceImage =
                "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Log\\SecondaryNoging.png";
            // The Nogging caption is a fixed English text here rather than a localized one.
            // GetSidingInfo replaces it with a localized caption.
            result.Nogging.DisplayName = "Wood Log";

            result.Brace.ResourceImage =
               "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Log\\Bracing.png";

            // Log trees hide bracing and the ridge and show all four connection nodes.
            result.Brace.IsVisible = false;
            result.Ridge.IsVisible = false;
            result.LConnection.IsVisible = true;
            result.TConnection.IsVisible = true;
            result.VConnection.IsVisible = true;
            result.FConnection.IsVisible = true;

            // Of the detail, hole and additional-element nodes, only HorAdditionalElements stays
            // visible.
            result.CutOpenings.IsVisible = false;
            result.HorAdditionalElements.IsVisible = true;
            result.DetailsOnStud.IsVisible = false;
            result.VerAdditionalElements.IsVisible = false;
            result.VertHolesElements.IsVisible = false;
            result.DetailsOnHorElements.IsVisible = false;

            // The door preview key set earlier is replaced here. DoorFraming ends with
            // LogWallFraming_Bottom_Plate_Cut, while windows and openings keep LogOpeningFrame.
            result.DoorFraming.PreviewResourceImage = "LogWallFraming_Bottom_Plate_Cut";
            result.LConnection.PreviewResourceImage = "LogOpeningFrame";
            result.TConnection.PreviewResourceImage = "LogOpeningFrame";
            result.FConnection.PreviewResourceImage = "LogOpeningFrame";
            result.VConnection.PreviewResourceImage = "LogOpeningFrame";
            // Nogging2 ends with the generic Noging.png from the base Tree folder instead of the
            // Log folder icon assigned above.
            result.Nogging2.ResourceImage =
                "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Noging.png";

            return result;
        }

        /// <summary>
        /// The get nailer info.
        /// </summary>
        /// <returns>
        /// The <see cref="TreeNodesInfoVM"/>.
        /// </returns>
        public static TreeNodesInfoVM GetNailerInfo(FrameHostType ft, ConfigurationType cf)
        {
            // Nailer trees also start from a wall instance with Wood material, and Ct is whatever
            // the caller passes. GetPreviewImage therefore adds no prefix unless cf is one of the
            // configuration types it lists.
            var result = new TreeNodesInfoVM(FrameHostType.WallFrame);

            result.Ct = cf;

            result.CommonSettings.ResourceImage =
                "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Nail\\Common_Settings.png";
            result.CommonSettings.PreviewResourceImage = "NailerWallFrame";

            result.WallFraming.ResourceImage =
                "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Nail\\Wall_Framing.png";
            result.WindowFraming.ResourceImage =
                "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Nail\\Window_Framing.png";
            result.DoorFraming.ResourceImage =
                "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Nail\\Door_Framing.png";
            result.OpeningFraming.ResourceImage =
                "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Nail\\Opening_Framing.png";
            result.LConnection.ResourceImage =
                "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Nail\\L_Connections.png";
            result.TConnection.ResourceImage =
                "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Nail\\T_Connections.png";
            result.FConnection.ResourceImage =
                "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Nail\\Free_End_Connection.png";
            result.VConnection.ResourceImage =
                "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Nail\\V_Connections.png";
            result.Ridge.ResourceImage =
                "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Nail\\Ridge.png";

            result.Nogging.ResourceImage =
                "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Nail\\Noging.png";
            result.Nogging2.ResourceImage =
                "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Nail\\Noging.png";
            result.VerticalNogging.ResourceImage =
                "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Nail\\SecondaryNoging.png";

            result.Brace.ResourceImage =
                "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Nail\\Bracing.png";

            // Bracing is hidden. Horizontal nogging follows IsHorizontalNoggingVisible, which
            // hides it while a concrete tool is active unless OPEN_ALL_TREE is set.
            result.Brace.IsVisible = false;
            result.Nogging.IsVisible = IsHorizontalNoggingVisible(result.Ct);
            result.Nogging2.IsVisible = true;
            result.TConnection.IsVisible = false;
            result.DetailsOnStud.IsVisible = false;
            result.CutOpenings.IsVisible = false;
            result.HorAdditionalElements.IsVisible = true;
            result.VerAdditionalElements.IsVisible = false;
            result.VertHolesElements.IsVisible = false;
            result.DetailsOnHorElements.IsVisible = false;
            // TConnection ends visible. The L, V and free-end connections and the ridge keep the
            // values they had when the instance was created.
            result.TConnection.IsVisible = true;

            return result;
        }

        /// <summary>
        /// The get vertical siding info.
        /// </summary>
        /// <returns>
        /// The <see cref="TreeNodesInfoVM"/>.
        /// </returns>
        public static TreeNodesInfoVM GetVerticalSidingInfo(FrameHostType ft)
        {
            // Vertical siding is layered on the siding tree, which is itself layered on the log
            // tree. Every change made in GetLogInfo and GetSidingInfo reaches this result unless
            // it is overwritten below, including the flooring branch when ft is not WallFrame.
            TreeNodesInfoVM result = GetSidingInfo(ft);

            // VerticalSiding selects the VerticalSiding prefix in GetPreviewImage.
            result.Ct = ConfigurationType.VerticalSiding;

            result.CommonSettings.PreviewResourceImage = "VerticalSidingWallFrame";

            // Opening and connection previews switch to VerticalSidingOpeningFrame. VConnection
            // and WindowFraming keep the keys left by GetSidingInfo.
            result.OpeningFraming.PreviewResourceImage = "VerticalSidingOpeningFrame";
            result.FConnection.PreviewResourceImage = "VerticalSidingOpeningFrame";
            result.LConnection.PreviewResourceImage = "VerticalSidingOpeningFrame";
            result.TConnection.PreviewResourceImage = "VerticalSidingOpeningFrame";
            result.DoorFraming.PreviewResourceImage = "VerticalSidingWallFraming_Bottom_Plate_Cut";

            // Nogging2 returns to the generic Noging.png, and both horizontal nogging nodes fall
            // back to LogOpeningFrame previews. This also applies on floors, where GetSidingInfo
            // had used Floor_Flooring icons.
            result.Nogging2.ResourceImage =
                "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Noging.png";
            result.Nogging.PreviewResourceImage = "LogOpeningFrame";
            result.Nogging2.PreviewResourceImage = "LogOpeningFrame";
            result.VerticalNogging.ResourceImage =
                "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\VerticalSiding\\Noging.png";

            // VerticalNogging ends with VerticalNoging.png from the VerticalSiding folder, the
            // same file that CommonSettings gets just below.
            result.VerticalNogging.ResourceImage =
                "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\VerticalSiding\\VerticalNoging.png";

            result.CommonSettings.ResourceImage =
                "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\VerticalSiding\\VerticalNoging.png";

            return result;
        }

        /// <summary>
        /// The get siding info.
        /// </summary>
        /// <returns>
        /// The <see cref="TreeNodesInfoVM"/>.
        /// </returns>
        public static TreeNodesInfoVM GetSidingInfo(FrameHostType ft)
        {
            // Siding reuses the complete log tree and changes Ct to Siding. GetPreviewImage still
            // maps Siding to the Log prefix, so previews built from tags match the Log keys set by
            // GetLogInfo.
            TreeNodesInfoVM result = GetLogInfo(ft);
            result.Ct = ConfigurationType.Siding;

            result.CommonSettings.PreviewResourceImage = "SidingWallFrame";
            // Nogging and VerticalNogging receive siding captions, which replace the Wood Log
            // caption set by GetLogInfo.
            result.Nogging.DisplayName = FramingLocalizationUtils.GetString("enumFrameLayerTypeSiding", "Horizontal Siding");
            result.VerticalNogging.DisplayName = FramingLocalizationUtils.GetString("globalCaptionVerticalSiding", "");

            // Non-wall hosts are turned into a flooring tree with icons from the Floor_Flooring
            // folder. Wall hosts keep the log icons and only adjust the nogging previews and
            // connection visibility in the else branch.
            if (ft != FrameHostType.WallFrame)
            {
                result.CommonSettings.ResourceImage =
                 "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Floor_Flooring\\Common_Settings.png";

                result.CommonSettings.PreviewResourceImage = "FlooringWallFrame";

                result.WallFraming.ResourceImage =
                 "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Floor_Flooring\\Wall_Framing.png";

                result.WindowFraming.ResourceImage =
                   "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Floor_Flooring\\Window_Framing.png";
                result.WindowFraming.PreviewResourceImage =
                  "LogOpeningFrame";

                result.DoorFraming.ResourceImage =
                   "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Floor_Flooring\\Door_Framing.png";
                result.DoorFraming.PreviewResourceImage =
                   "LogOpeningFrame";

                result.OpeningFraming.ResourceImage =
                    "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Floor_Flooring\\Opening_Framing.png";
                result.OpeningFraming.PreviewResourceImage =
                 "LogOpeningFrame";
                result.LConnection.ResourceImage =
                 "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Floor_Flooring\\L_Connections.png";

                result.TConnection.ResourceImage =
                   "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Floor_Flooring\\T_Connections.png";

                result.FConnection.ResourceImage =
                "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Floor_Flooring\\Free_End_Connection.png";

                result.VConnection.ResourceImage =
                   "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Floor_Flooring\\V_Connections.png";

                result.Ridge.ResourceImage =
                 "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Floor_Flooring\\Ridge.png";

                result.Nogging.PreviewResourceImage = "LogOpeningFrame";
                // Both horizontal nogging nodes reuse the Floor_Flooring Common_Settings.png icon,
                // and VerticalNogging uses FLFlooring.png.
                result.Nogging.ResourceImage =
                 "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Floor_Flooring\\Common_Settings.png";

                result.Nogging2.PreviewResourceImage = "LogOpeningFrame";
                result.Nogging2.ResourceImage =
                    "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Floor_Flooring\\Common_Settings.png";

                result.VerticalNogging.PreviewResourceImage = "LogOpeningFrame";
                result.VerticalNogging.ResourceImage =
                 "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Floor_Flooring\\FLFlooring.png";

                // Nogging2 gets the fixed English caption Flooring, while the longitudinal and
                // transverse captions further down are localized.
                result.Nogging2.DisplayName = "Flooring";
                result.Brace.ResourceImage =
                 "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Floor_Flooring\\Bracing.png";

                result.CommonSettings.PreviewResourceImage = "FlooringWallFrame";

                // On floors, door framing and the L, T and V connections are hidden, and the ridge
                // and horizontal nogging depend on IsConcreteVisible. Brace is set hidden here,
                // but the shared block after the branch resets it from IsBraceVisible.
                result.WallFraming.IsVisible = true;
                result.WindowFraming.IsVisible = true;
                result.DoorFraming.IsVisible = false;
                result.LConnection.IsVisible = false;
                result.FConnection.IsVisible = true;
                result.Ridge.IsVisible = IsRidgeVisible(result.Ct);
                result.VConnection.IsVisible = false;
                result.TConnection.IsVisible = false;
                result.Nogging2.IsVisible = true;
                result.Brace.IsVisible = false;
                result.VerticalNogging.IsVisible = true;
                result.Nogging.IsVisible = IsHorizontalNoggingVisible(result.Ct);

                // The longitudinal flooring caption goes on VerticalNogging and the transverse one
                // on Nogging.
                result.VerticalNogging.DisplayName = FramingLocalizationUtils.GetString("glocalCaptionLongitudinalFlooring", "");
                result.Nogging.DisplayName = FramingLocalizationUtils.GetString("glocalCaptionTransverseFlooring", "");

                // The additional-element and cut-opening icons come from the FloorFrame folder,
                // not from Floor_Flooring.
                result.VerAdditionalElements.ResourceImage =
               "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\FloorFrame\\AddVer.png";
                result.HorAdditionalElements.ResourceImage =
                "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\FloorFrame\\AddHor.png";
                result.CutOpenings.ResourceImage =
                "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\FloorFrame\\CutOpenings.png";

            }
            else
            {
                // On walls, VerticalNogging previews use VerticalSidingOpeningFrame, and its icon
                // ends as VerticalNoging.png from the VerticalSiding folder.
                result.VerticalNogging.PreviewResourceImage = "VerticalSidingOpeningFrame";
                result.VerticalNogging.ResourceImage =
                 "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\VerticalSiding\\Noging.png";

                // Nogging2 uses the NoggingNotAlternating preview key and the generic Noging.png
                // icon.
                result.Nogging2.PreviewResourceImage = "NoggingNotAlternating";
                result.Nogging2.ResourceImage =
                    "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Noging.png";

                result.VerticalNogging.ResourceImage =
                 "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\VerticalSiding\\VerticalNoging.png";

                result.DoorFraming.PreviewResourceImage = "LogWallFraming_Bottom_Plate_Cut";
                result.LConnection.PreviewResourceImage = "LogOpeningFrame";
                result.TConnection.PreviewResourceImage = "LogOpeningFrame";
                result.FConnection.PreviewResourceImage = "LogOpeningFrame";
                result.VConnection.PreviewResourceImage = "LogOpeningFrame";

                // Wall siding shows the L, T and free-end connections, and VConnection keeps the
                // visible state set by GetLogInfo.
                result.LConnection.IsVisible = true;
                result.FConnection.IsVisible = true;
                result.Ridge.IsVisible = IsRidgeVisible(result.Ct);
                result.TConnection.IsVisible = true;
            }

            // This block runs for both hosts. Cut openings and both additional-element nodes
            // become visible, and the stud detail, horizontal detail and vertical hole nodes are
            // hidden.
            result.CutOpenings.IsVisible = true;
            result.Ridge.IsVisible = IsRidgeVisible(result.Ct);
            result.HorAdditionalElements.IsVisible = true;
            result.VerAdditionalElements.IsVisible = true;
            // Bracing is hidden by GetLogInfo and, on floors, by the branch above. Here it is set
            // from IsBraceVisible for every host, so siding-based trees show it unless a concrete
            // tool is active while OPEN_ALL_TREE is off.
            result.Brace.IsVisible = IsBraceVisible(result.Ct);
            result.DetailsOnStud.IsVisible = false;
            result.VertHolesElements.IsVisible = false;
            result.DetailsOnHorElements.IsVisible = false;

            return result;
        }

        /// <summary>
        /// The is ridge visible.
        /// </summary>
        /// <param name="ct">
        /// The ct.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        private static bool IsRidgeVisible(ConfigurationType ct)
        {
            // The answer is whatever IsConcreteVisible gives at call time, so it follows the
            // current tool and the OPEN_ALL_TREE switch rather than any value stored in the tree.
            return IsConcreteVisible();
        }

        /// <summary>
        /// The is brace visible.
        /// </summary>
        /// <param name="ct">
        /// The ct.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        private static bool IsBraceVisible(ConfigurationType ct)
        {
            // Like the ridge rule, this follows IsConcreteVisible at the moment a factory calls
            // it. A tree built earlier does not update when the tool changes.
            return IsConcreteVisible();
        }

        /// <summary>
        /// The is horizontal nogging visible.
        /// </summary>
        /// <param name="ct">
        /// The ct.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        private static bool IsHorizontalNoggingVisible(ConfigurationType ct)
        {
            // Follows IsConcreteVisible at call time. Nailer trees and floor siding trees use it
            // for the horizontal nogging node.
            return IsConcreteVisible();
        }

        /// <summary>
        /// The is concrete visible.
        /// </summary>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        public static bool IsConcreteVisible()
        {
            // Returns true when no concrete tool is active. While one is active, only
            // GLOBAL_SETTINGS.OPEN_ALL_TREE makes it true. A concrete tool with OPEN_ALL_TREE off
            // is the one combination that gives false.
            return
                !(GLOBAL_STATE.IsConcreteTool())
                || GLOBAL_SETTINGS.OPEN_ALL_TREE;
        }

        /// <summary>
        /// The get batten info.
        /// </summary>
        /// <returns>
        /// The <see cref="TreeNodesInfoVM"/>.
        /// </returns>
        public static TreeNodesInfoVM GetBattenInfo(FrameHostType ft)
        {
            // Batten trees are the siding tree, and so also the log tree, with batten previews on
            // top. The floor or wall branch of GetSidingInfo has already run for the same ft
            // before these overrides.
            TreeNodesInfoVM result = GetSidingInfo(ft);

            // Batting selects the Batten prefix in GetPreviewImage.
            result.Ct = ConfigurationType.Batting;

            // All opening, nogging and connection nodes share the BattenOpeningFrame preview. The
            // floor branch below switches the L, T and free-end connections to BattenFreeEnd.
            result.CommonSettings.PreviewResourceImage = "SidingWallFrame";
            result.Nogging.DisplayName = "Horizontal Siding";
            result.WindowFraming.PreviewResourceImage = "BattenOpeningFrame";
            result.DoorFraming.PreviewResourceImage = "BattenOpeningFrame";
            result.OpeningFraming.PreviewResourceImage = "BattenOpeningFrame";
            result.Nogging.PreviewResourceImage = "BattenOpeningFrame";
            result.Nogging2.PreviewResourceImage = "BattenOpeningFrame";
            result.VerticalNogging.PreviewResourceImage = "BattenOpeningFrame";
            result.LConnection.PreviewResourceImage = "BattenOpeningFrame";
            result.TConnection.PreviewResourceImage = "BattenOpeningFrame";
            result.FConnection.PreviewResourceImage = "BattenOpeningFrame";
            result.VConnection.PreviewResourceImage = "BattenOpeningFrame";

            // Floor battens use the Floor_Batten icon folder, except VerticalNogging, which uses
            // the ContinuousNoging.png from the FloorFrame folder.
            if (ft != FrameHostType.WallFrame)
            {
                result.CommonSettings.ResourceImage =
                    "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Floor_Batten\\Common_Settings.png";

                result.WallFraming.ResourceImage =
                  "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Floor_Batten\\Wall_Framing.png";

                result.WindowFraming.ResourceImage =
                   "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Floor_Batten\\Window_Framing.png";

                result.DoorFraming.ResourceImage =
                   "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Floor_Batten\\Door_Framing.png";

                result.OpeningFraming.ResourceImage =
                    "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Floor_Batten\\Opening_Framing.png";

                result.LConnection.ResourceImage =
                 "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Floor_Batten\\L_Connections.png";

                result.TConnection.ResourceImage =
                   "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Floor_Batten\\T_Connections.png";

                result.FConnection.ResourceImage =
                "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Floor_Batten\\Free_End_Connection.png";

                result.VConnection.ResourceImage =
                   "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Floor_Batten\\V_Connections.png";

                result.Ridge.ResourceImage =
                 "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Floor_Batten\\Ridge.png";

                result.Nogging.ResourceImage =
                 "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Floor_Batten\\Noging.png";

                result.Nogging2.ResourceImage =
                    "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Floor_Batten\\Noging.png";

                result.VerticalNogging.ResourceImage =
                 "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\FloorFrame\\ContinuousNoging.png";

                result.Brace.ResourceImage =
                 "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Floor_Batten\\Bracing.png";

                result.CommonSettings.PreviewResourceImage = "BattenWallFrame";
                result.Nogging.DisplayName = "Batten";
                result.LConnection.PreviewResourceImage = "BattenFreeEnd";
                result.TConnection.PreviewResourceImage = "BattenFreeEnd";
                result.FConnection.PreviewResourceImage = "BattenFreeEnd";

                // Floor batten trees hide the L and T connections and Nogging2, and show the
                // free-end connection and VerticalNogging. Other nodes keep the visibility set by
                // GetSidingInfo.
                result.WallFraming.IsVisible = true;
                result.LConnection.IsVisible = false;
                result.FConnection.IsVisible = true;
                result.Ridge.IsVisible = IsRidgeVisible(result.Ct);
                result.TConnection.IsVisible = false;
                result.Nogging2.IsVisible = false;
                result.VerticalNogging.IsVisible = true;
            }
            else
            {
                // Wall battens are presented as horizontal nailers. Both horizontal nodes get
                // localized nailer captions, Nogging and CommonSettings end with the
                // HorizontalNailer icon, and Nogging2 keeps the generic Noging.png.
                result.VerticalNogging.ResourceImage =
                 "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Log\\SecondaryNoging.png";

                result.Nogging.DisplayName = FramingLocalizationUtils.GetString("globalCaptionHorizontalNailer");
                result.Nogging2.DisplayName = FramingLocalizationUtils.GetString("globalCaptionHorizontalNailer2");

                result.Nogging.ResourceImage =
                   "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Noging.png";

                result.Nogging.ResourceImage =
                 "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\HorizontalNailer\\Noging.png";

                result.CommonSettings.ResourceImage =
               "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\HorizontalNailer\\Noging.png";

                result.Nogging2.ResourceImage =
                    "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\Tree\\Noging.png";

                result.CommonSettings.PreviewResourceImage = "HorizontalNailerWallFrame";
                result.LConnection.IsVisible = true;
                result.FConnection.IsVisible = true;
                result.Ridge.IsVisible = IsRidgeVisible(result.Ct);
            }

            // For both hosts VerticalNogging ends with the localized vertical-nogging caption,
            // replacing the siding or longitudinal flooring caption set by GetSidingInfo.
            result.VerticalNogging.DisplayName = FramingLocalizationUtils.GetString("globalCaptionVerticalNoggingTree");

            return result;
        }
        #endregion

        #region Convert to and from setup row
        /// <summary>
        /// The set to.
        /// </summary>
        /// <param name="TreeInfo">
        /// The tree info.
        /// </param>
        public void SetTo(TreeNodesInfoVM TreeInfo)
        {
            // Copies this instance's state into TreeInfo, and a null target is ignored. The ft
            // constructor uses this to replace its wall defaults with a floor instance.
            if (TreeInfo != null)
            {
                // Ct and Ft are copied too, so the target reports the source's configuration
                // afterwards rather than the values it was constructed with.
                TreeInfo.Ct = this.Ct;
                TreeInfo.Ft = this.Ft;

                // All twenty node properties are copied. A node added to the class must also be
                // added here, or the floor copy leaves it at its wall default.
                TreeInfo.CommonSettings = this.CommonSettings;
                TreeInfo.WallFraming = this.WallFraming;
                TreeInfo.WindowFraming = this.WindowFraming;
                TreeInfo.DoorFraming = this.DoorFraming;
                TreeInfo.OpeningFraming = this.OpeningFraming;
                TreeInfo.LConnection = this.LConnection;
                TreeInfo.TConnection = this.TConnection;
                TreeInfo.FConnection = this.FConnection;
                TreeInfo.VConnection = this.VConnection;
                TreeInfo.Ridge = this.Ridge;
                TreeInfo.Nogging = this.Nogging;
                TreeInfo.Nogging2 = this.Nogging2;
                TreeInfo.VerticalNogging = this.VerticalNogging;
                TreeInfo.Brace = this.Brace;
                TreeInfo.CutOpenings = this.CutOpenings;
                TreeInfo.HorAdditionalElements = this.HorAdditionalElements;
                TreeInfo.VerAdditionalElements = this.VerAdditionalElements;
                TreeInfo.VertHolesElements = this.VertHolesElements;
                TreeInfo.DetailsOnHorElements = this.DetailsOnHorElements;
                TreeInfo.DetailsOnStud = this.DetailsOnStud;
            }
        }

        /// <summary>
        /// The set to.
        /// </summary>
        /// <param name="TreeTabs">
        /// The tree tabs.
        /// </param>
        internal void SetTo(ObservableCollectionEx<NameIRuleParameterProviderExtended> TreeTabs)
        {
            // Each tag is looked up with FirstOrDefault, so only the first tab that carries a tag
            // is updated and a missing tag changes nothing. Each lookup sits in its own try, so a
            // failure on one tab does not stop the others, and a null collection simply results in
            // no updates.
            try
            {
                // Tags are compared with exact string equality. A null entry in the collection
                // throws inside the lambda, which ends that lookup before any later entries are
                // checked.
                this.SetTo(TreeTabs.FirstOrDefault(x => x.TAG == "CommonSettings"), this.CommonSettings);
            }
            catch
            {
                // ignored
            }

            try
            {
                this.SetTo(TreeTabs.FirstOrDefault(x => x.TAG == "WallFraming"), this.WallFraming);
            }
            catch
            {
                // ignored
            }

            try
            {
                this.SetTo(TreeTabs.FirstOrDefault(x => x.TAG == "WindowFraming"), this.WindowFraming);
            }
            catch
            {
                // ignored
            }

            try
            {
                this.SetTo(TreeTabs.FirstOrDefault(x => x.TAG == "DoorFraming"), this.DoorFraming);
            }
            catch
            {
                // ignored
            }

            try
            {
                this.SetTo(TreeTabs.FirstOrDefault(x => x.TAG == "OpeningFraming"), this.OpeningFraming);
            }
            catch
            {
                // ignored
            }

            try
            {
                this.SetTo(TreeTabs.FirstOrDefault(x => x.TAG == "LConnection"), this.LConnection);
            }
            catch
            {
                // ignored
            }

            try
            {
                this.SetTo(TreeTabs.FirstOrDefault(x => x.TAG == "TConnection"), this.TConnection);
            }
            catch
            {
                // ignored
            }

            try
            {
                this.SetTo(TreeTabs.FirstOrDefault(x => x.TAG == "FConnection"), this.FConnection);
            }
            catch
            {
                // ignored
            }

            try
            {
                this.SetTo(TreeTabs.FirstOrDefault(x => x.TAG == "VConnection"), this.VConnection);
            }
            catch
            {
                // ignored
            }

            try
            {
                this.SetTo(TreeTabs.FirstOrDefault(x => x.TAG == "Ridge"), this.Ridge);
            }
            catch
            {
                // ignored
            }

            try
            {
                // Nogging is pushed to the Nogging tab here and again to a Bridging tab below. A
                // tree that contains both tags gets the same caption, icon and visibility on both.
                this.SetTo(TreeTabs.FirstOrDefault(x => x.TAG == "Nogging"), this.Nogging);
            }
            catch
            {
                // ignored
            }

            try
            {
                this.SetTo(TreeTabs.FirstOrDefault(x => x.TAG == "Nogging2"), this.Nogging2);
            }
            catch
            {
                // ignored
            }

            try
            {
                this.SetTo(TreeTabs.FirstOrDefault(x => x.TAG == "VerticalNogging"), this.VerticalNogging);
            }
            catch
            {
                // ignored
            }


            // Bridging and Bridging2 tabs reuse the Nogging and Nogging2 nodes, since no separate
            // bridging nodes exist.
            try
            {
                this.SetTo(TreeTabs.FirstOrDefault(x => x.TAG == "Bridging"), this.Nogging);
            }
            catch
            {
                // ignored
            }

            try
            {
                this.SetTo(TreeTabs.FirstOrDefault(x => x.TAG == "Bridging2"), this.Nogging2);
            }
            catch
            {
                // ignored
            }

            try
            {
                this.SetTo(TreeTabs.FirstOrDefault(x => x.TAG == "CutOpenings"), this.CutOpenings);
            }
            catch
            {
                // ignored
            }

            try
            {
                this.SetTo(TreeTabs.FirstOrDefault(x => x.TAG == "Brace"), this.Brace);
            }
            catch
            {
                // ignored
            }

            try
            {
                this.SetTo(TreeTabs.FirstOrDefault(x => x.TAG == "HorAdditionalElements"), this.HorAdditionalElements);
            }
            catch
            {
                // ignored
            }

            try
            {
                this.SetTo(TreeTabs.FirstOrDefault(x => x.TAG == "VerAdditionalElements"), this.VerAdditionalElements);
            }
            catch
            {
                // ignored
            }

            try
            {
                // Vertical service hole tabs are matched under the tag VerHoleElements.
                this.SetTo(TreeTabs.FirstOrDefault(x => x.TAG == "VerHoleElements"), this.VertHolesElements);
            }
            catch
            {
                // ignored
            }

            try
            {
                this.SetTo(TreeTabs.FirstOrDefault(x => x.TAG == "DetailsOnHorElements"), this.DetailsOnHorElements);
            }
            catch
            {
                // ignored
            }

            try
            {
                this.SetTo(TreeTabs.FirstOrDefault(x => x.TAG == "DetailsOnStud"), this.DetailsOnStud);
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// The set to.
        /// </summary>
        /// <param name="realNode">
        /// The real node.
        /// </param>
        /// <param name="nodeInfo">
        /// The node info.
        /// </param>
        private void SetTo(NameIRuleParameterProviderExtended realNode, TreeNodeInfoVM nodeInfo)
        {
            // Copies the node's DisplayName to the tab's Name and its pack URI to
            // ImageResourceName. A null realNode, which means no tab had the tag, is skipped, and
            // a null nodeInfo throws inside the try and is ignored.
            try
            {
                if (realNode != null)
                {
                    realNode.Name = nodeInfo.DisplayName;
                    realNode.ImageResourceName = nodeInfo.ResourceImage;

                    // With OPEN_ALL_TREE on, tab visibility is left as it was. Otherwise the
                    // node's IsVisible is applied.
                    if (!GLOBAL_SETTINGS.OPEN_ALL_TREE)
                    {
                        realNode.IsVisible = nodeInfo.IsVisible;
                    }
                }
            }
            catch
            {
                // ignored
            }
        }
        #endregion

        #region block Preview images
        /// <summary>
        /// The get preview image.
        /// </summary>
        /// <param name="tag">
        /// The tag.
        /// </param>
        /// <param name="studType">
        /// The stud type.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public string GetPreviewImage(string tag, StudType studType)
        {
            // The prefix chosen from Ct is prepended to every key built below. WoodLog and Siding
            // give Log, Batting gives Batten, VerticalSiding gives VerticalSiding, and Wood with
            // Ft FloorFrame gives Floor. Unlisted types, and Wood on a wall, leave the prefix
            // empty.
            string frameHostType = "";

            switch (this.Ct)
            {
                case ConfigurationType.VerticalSiding:
                    frameHostType = "VerticalSiding";
                    break;
                case ConfigurationType.WoodLog:
                case ConfigurationType.Siding:
                    frameHostType = "Log";
                    break;
                case ConfigurationType.Batting:
                    frameHostType = "Batten";
                    break;
                // Wood gets the Floor prefix for every host except WallFrame, matching the Floor
                // prefix that GetFloorInfo adds to stored preview keys.
                case ConfigurationType.Wood:
                    if (this.Ft != FrameHostType.WallFrame)
                    {
                        frameHostType = "Floor";
                    }

                    break;
            }

            try
            {
                // The tag picks the family of keys and studType picks the specific one. A null tag
                // matches no case and reaches the default branch.
                switch (tag)
                {
                    case "OpeningFraming":
                    case "WindowFraming":
                        {
                            // Window and opening tags share one key set, and header and
                            // top-support header studs both map to WindowFraming_Header. For
                            // example, Ct Batting with KingStud gives
                            // BattenWindowFraming_King_Studs.
                            switch (studType)
                            {
                                case StudType.HeaderStud:
                                case StudType.TopSupportHeaderStud:
                                    return frameHostType + "WindowFraming_Header";
                                case StudType.KingStud:
                                    return frameHostType + "WindowFraming_King_Studs";
                                case StudType.SillStud:
                                    return frameHostType + "WindowFraming_Sill";
                                case StudType.TrimmerStud:
                                    return frameHostType + "WindowFraming_Trimmer_Studs";
                                case StudType.TopTrimmerStud:
                                    return frameHostType + "WindowFraming_Top_Trimmer_Studs";
                                case StudType.BottomCripleStud:
                                    return frameHostType + "WindowFraming_Bottom_Cripple_Studs";
                                case StudType.TopCrippleStud:
                                    return frameHostType + "WindowFraming_Top_Cripple_Studs";
                                case StudType.BottomTrimmerStud:
                                    return frameHostType + "WindowFraming_Bottom_Trimmer_Studs";
                            }

                            // Any other stud type falls back to the stored WindowFraming preview
                            // key, also for the OpeningFraming tag. This fallback gets no prefix
                            // beyond what the stored key already contains.
                            return this.WindowFraming.PreviewResourceImage;
                        }

                    case "DoorFraming":
                        {
                            // Door keys cover fewer stud types than window keys. A sill stud
                            // reuses the window sill key, and bottom cripple or bottom trimmer
                            // studs fall through to the stored DoorFraming preview. For example,
                            // Ct Wood, Ft FloorFrame and TrimmerStud give
                            // FloorDoorFraming_Trimmer_Studs.
                            switch (studType)
                            {
                                case StudType.HeaderStud:
                                case StudType.TopSupportHeaderStud:
                                    return frameHostType + "DoorFraming_Header";
                                case StudType.KingStud: 
                                    return frameHostType + "DoorFraming_King_Studs";
                                case StudType.SillStud:
                                    return frameHostType + "WindowFraming_Sill";
                                case StudType.TrimmerStud:
                                    return frameHostType + "DoorFraming_Trimmer_Studs";
                                case StudType.TopTrimmerStud:
                                    return frameHostType + "DoorFraming_Top_Trimmer_Studs";
                                case StudType.TopCrippleStud:
                                    return frameHostType + "DoorFraming_Top_Cripple_Studs";
                            }

                            return this.DoorFraming.PreviewResourceImage;
                        }

                    default:
                        {
                            // For every other tag the stud type decides, and the tag itself only
                            // matters for bottom plates and nogging studs.
                            switch (studType)
                            {
                                case StudType.TopStud:
                                    return frameHostType + "WallFraming_Top_Plate";
                                case StudType.BottomStud:
                                    // Bottom plates pick a cut, not-cut or plain key from the tag.
                                    // The not-cut tag contains a double underscore, and the
                                    // returned key keeps it.
                                    switch (tag)
                                    {
                                        case "Bottom_Plate_Cut":
                                            return frameHostType + "WallFraming_Bottom_Plate_Cut";
                                        case "Bottom_Plate__Not_Cut":
                                            return frameHostType + "WallFraming_Bottom_Plate__Not_Cut";
                                        default:
                                            return frameHostType + "WallFraming_Bottom_Plate";
                                    }

                                case StudType.NoggingStud:
                                    // Nogging studs use the tag directly as the body of the key,
                                    // so prefix Floor and tag Nogging give FloorNogging. A null
                                    // tag leaves just the prefix, because string concatenation
                                    // treats null as empty.
                                    return frameHostType + tag;
                                case StudType.VerticalStud:
                                    return frameHostType + "WallFraming_Vertical_Stud";
                                default:
                                    // Unlisted stud types get the generic OpeningFrame key with
                                    // the prefix, for example LogOpeningFrame for a log or siding
                                    // tree.
                                    return frameHostType + "OpeningFrame";
                            }
                        }
                }
            }
            catch
            {
                // If anything above throws, the stored OpeningFraming preview key is returned
                // instead.
                return this.OpeningFraming.PreviewResourceImage;
            }
        }
        #endregion

        #region Tabs Naming

        /// <summary>
        /// The set tab names.
        /// </summary>
        /// <param name="treeTabs">
        /// The tree tabs.
        /// </param>
        ///  <param name="mt">
        /// The material 
        /// </param>
        public void SetTabNames(
            ObservableCollectionEx<NameIRuleParameterProviderExtended> treeTabs, StructuralMaterialType mt)
        {
            // Rewrites the DisplayName of each rule-parameter provider under the tabs from its
            // stud type, the configuration and the material, then appends any nogging index
            // suffix. A null collection does nothing, and each tab is wrapped in its own try, so
            // one failing tab does not stop the rest.
            try
            {
                if (treeTabs != null)
                {
                    foreach (NameIRuleParameterProviderExtended item in treeTabs)
                    {
                        try
                        {
                            // Tabs with no providers are skipped, and so are the stud detail,
                            // horizontal detail, vertical hole and horizontal additional-element
                            // tabs, whose providers keep their current names.
                            if (item?.RuleParamProvider == null
                                || item.TAG == "DetailsOnHorElements"
                                || item.TAG == "VerHoleElements"
                                || item.TAG == "DetailsOnStud"
                                || item.TAG == "HorAdditionalElements")
                            {
                                continue;
                            }

                            // A null provider in the list throws when its TAG is read. The per-tab
                            // catch absorbs this, so the remaining providers of that tab keep
                            // their old names.
                            foreach (IRuleParameterExtendedProvider providerItem in item.RuleParamProvider)
                            {
                                // Providers tagged CustomDisplayName keep their current name, and
                                // their nested providers are not walked either.
                                if (providerItem.TAG == "CustomDisplayName")
                                {
                                    continue;
                                }

                                // Custom header sill and joined-opening providers keep their own
                                // caption, but the nested walk below still runs for them if they
                                // are double-tab providers.
                                if (providerItem.TAG != "CustomHeaderSill"
                                    && providerItem.TAG != "JoinedOpeningBottomTrimmer"
                                    && providerItem.TAG != "JoinedTrimmerCustomType")
                                {
                                    // The name is rebuilt from scratch each time, because
                                    // GetTabName falls back to GroupName rather than the current
                                    // DisplayName. Calling SetTabNames again therefore does not
                                    // pile up index suffixes.
                                    providerItem.DisplayName = this.GetTabName(
                                        this.Ct,
                                        providerItem.TAG,
                                        providerItem.GroupName,
                                        providerItem.StudsType,mt);
                                    // Nogging info entries get the text from
                                    // GetRomanNumberFromIndex for their Index appended to the base
                                    // name.
                                    if (providerItem is NoggingInfoVM)
                                    {
                                        providerItem.DisplayName +=
                                            ((NoggingInfoVM)providerItem).GetRomanNumberFromIndex(
                                                ((NoggingInfoVM)providerItem).Index);
                                    }

                                    // Nogging blocks get their GetIndexString text appended
                                    // instead.
                                    if (providerItem is NoggingBlockVm)
                                    {
                                        providerItem.DisplayName +=
                                            ((NoggingBlockVm)providerItem).GetIndexString();
                                    }
                                }


                                // Double-tab opening providers hold nested providers inside
                                // parameter values. Each parameter whose ValueObject is a provider
                                // collection has its entries renamed by the same rule, and errors
                                // in this walk are swallowed without undoing the outer provider's
                                // new name.
                                if (providerItem is DoubleTabOpeningRuleParameterProviderBase)
                                {
                                    try
                                    {
                                        foreach (RuleParameterExtended childProvider in ((DoubleTabOpeningRuleParameterProviderBase)providerItem)
                                            .RuleParameters)
                                        {

                                            if (childProvider.ValueObject
                                                is ObservableCollectionEx<IRuleParameterExtendedProvider> childItems)
                                            {
                                                foreach (IRuleParameterExtendedProvider childItem in childItems)
                                                {

                                                    // Nested entries skip nulls and the CustomHeaderSill
                                                    // and CustomDisplayName tags. Unlike the outer
                                                    // level, they do not exclude the joined-opening
                                                    // tags.
                                                    if (childItem == null
                                                        || childItem.TAG == "CustomHeaderSill"
                                                        || childItem.TAG == "CustomDisplayName")
                                                    {
                                                        continue;
                                                    }

                                                    // Nested entries are named with the same Ct and
                                                    // material as the outer level and receive the same
                                                    // nogging suffixes as top-level providers.
                                                    childItem.DisplayName = this.GetTabName(
                                                        this.Ct,
                                                        childItem.TAG,
                                                        childItem.GroupName,
                                                        childItem.StudsType,mt);
                                                    if (childItem is NoggingInfoVM)
                                                    {
                                                        childItem.DisplayName +=
                                                            ((NoggingInfoVM)childItem).GetRomanNumberFromIndex(
                                                                ((NoggingInfoVM)childItem).Index);
                                                    }

                                                    if (childItem is NoggingBlockVm)
                                                    {
                                                        childItem.DisplayName +=
                                                            ((NoggingBlockVm)childItem).GetIndexString();
                                                    }

                                                }
                                            }
                                        }
                                    }
                                    catch
                                    {
                                        // ignored
                                    }
                                }
                            }
                        }
                        catch
                        {
                            // ignored
                        }
                    }
                }
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// The get tab name.
        /// </summary>
        /// <param name="ct">
        /// The ct.
        /// </param>
        /// <param name="tabTag">
        /// The tab tag.
        /// </param>
        /// <param name="defaultValue">
        /// The default value.
        /// </param>
        /// <param name="st">
        /// The st.
        /// </param>
        /// <param name="mt">
        /// The material.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        private string GetTabName(ConfigurationType ct, string tabTag, string defaultValue, StudType st, StructuralMaterialType mt)
        {
            // Returns the stud-type name from StudTypeUtilities when there is one and defaultValue
            // otherwise. Callers pass the provider's GroupName as defaultValue.
            try
            {
                // INVALID stud types never consult StudTypeUtilities and go straight to
                // defaultValue.
                if (st != StudType.INVALID)
                {
                    string result = StudTypeUtilities.GetEnumName(st, ct, mt ,tabTag);
                    // A null, empty or whitespace-only result also ends in defaultValue, as does
                    // an exception thrown by the lookup.
                    if (!string.IsNullOrWhiteSpace(result))
                    {
                        return result;
                    }
                }
            }
            catch
            {
                // ignored
            }

            return defaultValue;
        }
        #endregion
    }
}
