/*
 * Builds the settings tree for the smart-assemblies window and keeps its tab pictures in step with
 * the settings. The constructor hooks SettingsChangeed to the PropertyChanged events of the
 * settings object and its sub-settings. TestInit then creates the tab providers, groups them into
 * tree nodes, adds those nodes to TreeNodes and runs one refresh so the pictures match the
 * starting settings. Each refresh walks every tab of every node and calls the tab's
 * RefreshTabImages method with the shared settings object. That method is found by name through
 * reflection, so tabs need no common interface for it.
 */
using TelvaVia.CommonControls.UI.TreeConfiguration.Classes;
using TelvaVia.CommonControls.UI.TreeConfiguration.Classes.Interfaces;
using TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies;
using TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig;
using TelvaVia.Revit.WPFStyles.ObservableCollections;
using Prism.Events;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Reflection;


namespace TelvaVia.Revit.FramingExtensions4D.Forms
{
    public class SmartAssembliesTreeWindowVM : TreeWindowVM
    {
        private WPF_DOC_HACk _RDOC;
        /// <summary>
        /// The only constructor shown replaces this default with the settings passed in.
        /// </summary>
        private SmartAssembliesSettingsVM _sas = new SmartAssembliesSettingsVM();
        public WPF_DOC_HACk RDOC
        {
            get
            {
                return _RDOC;
            }

            set
            {
                _RDOC = value;
            }
        }

        /// <summary>
        /// This is the object handed to every RefreshTabImages call. Assigning a new one changes
        /// what later refreshes read, but the event handlers stay attached to the object given to
        /// the constructor.
        /// </summary>
        public SmartAssembliesSettingsVM SAS
        {
            get
            {
                return _sas;
            }

            set
            {
                _sas = value;
            }
        }

        /// <summary>
        /// eventAggregator may be null, which is the default, and it is written into the settings
        /// object before any handler is attached. TestInit runs last, because until it fills
        /// TreeNodes a refresh would find no tabs to update.
        /// </summary>
        public SmartAssembliesTreeWindowVM(SmartAssembliesSettingsVM sas, IEventAggregator eventAggregator = null)
            
        {
            sas._eventAggregator = eventAggregator;
            _sas = sas;
            _sas.PropertyChanged += SettingsChangeed;


            // This is wrapped so that a failure here, for example a null priority list, does not
            // stop the subscriptions below it.
            try
            {
                _sas.MainElementPriorities.Priorities.ItemPropertyChanged += SettingsChangeed;
            }
            catch
            {

            }
            _sas.VisibilityMainElement.PropertyChanged += _sas.VisibilityMainElement.SettingsChangeed;
            _sas.VisibilityMainElement.PropertyChanged += _sas.VisibilityMainElement.SettingsChangeed;

            // Changes reach SettingsChangeed through the events subscribed in this constructor. A
            // new settings group that tab pictures depend on needs its own subscription here.
            _sas.VisibilitySteelDetails.PropertyChanged += SettingsChangeed;
            _sas.VisibilityConcreteDetails.PropertyChanged += SettingsChangeed;
            _sas.MainElementSplitOnEquality.PropertyChanged += SettingsChangeed;
            _sas.HostedSteelSplitOnEquality.PropertyChanged += SettingsChangeed;
            _sas.HostedConcreteSplitOnEquality.PropertyChanged += SettingsChangeed;
            _sas.RebarsSplitOnEquality.PropertyChanged += SettingsChangeed;


            _sas.RebarSettings.ParallelToViewPlane.PropertyChanged += SettingsChangeed;
            _sas.RebarSettings.PerpendicularToViewPlane.PropertyChanged += SettingsChangeed;
            _sas.RebarSettings.ParallelBarSetsInView.PropertyChanged += SettingsChangeed;
            _sas.RebarSettings.SingleBarInView.PropertyChanged += SettingsChangeed;
            _sas.RebarSettings.CommonDimensioningInView.PropertyChanged += SettingsChangeed;


            // ForEach subscribes only the items in the list at this moment. Priority items added
            // later are not subscribed by this code.
            _sas.DimesnionPrioritys.Priority.ForEach(x => x.PropertyChanged += SettingsChangeed);
            _sas.DimesnionPrioritys.NotePositioningSettings.PropertyChanged += SettingsChangeed;


            TestInit();
        }
        /// <summary>
        /// The order of the Add calls sets the order of TreeNodes. The order inside each collection
        /// sets the order of that node's tabs, which is also the order in which SettingsChangeed
        /// refreshes them.
        /// </summary>
        private void TestInit()
        {
            CommonDimensioningInViewTabProvider commonDimensioningInViewTabProvider = new CommonDimensioningInViewTabProvider();
            DimensioningRulesTabProvider dimensioningRulesTabProvider = new DimensioningRulesTabProvider();
            NonStandartCutsTabProvider nonStandartCutsTabProvider = new NonStandartCutsTabProvider();
            StandartCutsTabProvider standartCutsTabProvider = new StandartCutsTabProvider();
            OpeningsTabProvider openingsTabProvider = new OpeningsTabProvider();
            MeSlitOnEqualityTabProvider meSlitOnEqualityTabProvider = new MeSlitOnEqualityTabProvider();

            HdCommonDimensioningInViewTabProvider hdCommonDimensioningInViewTabProvider = new HdCommonDimensioningInViewTabProvider();
            HdDimensioningRulesTabProvider hdDimensioningRulesTabProvider = new HdDimensioningRulesTabProvider();
            HdSlitOnEqualityTabProvider hdSlitOnEqualityTabProvider = new HdSlitOnEqualityTabProvider();


            HmCommonDimensioningInViewTabProvider hmCommonDimensioningInViewTabProvider = new HmCommonDimensioningInViewTabProvider();
            HmDimensioningRulesTabProvider hmDimensioningRulesTabProvider = new HmDimensioningRulesTabProvider();
            HmSlitOnEqualityTabProvider hmSlitOnEqualityTabProvider = new HmSlitOnEqualityTabProvider();

            SmartDimensioningTabProvider smartDimensioningTabProvider = new SmartDimensioningTabProvider();







            // Each node gets a display name, its tab providers and a tag, plus a pack URI for its
            // tree icon.
            TreeViewNodeProvider MainNode = new TreeViewNodeProvider("Main Element Geometry",
                new ObservableCollectionEx<ITreeViewTabProvider>(){

                    commonDimensioningInViewTabProvider,
                    dimensioningRulesTabProvider,
                    nonStandartCutsTabProvider,
                    standartCutsTabProvider,
                    openingsTabProvider,
                    meSlitOnEqualityTabProvider
                },
                "MainElementGeometry")
            {
                ImageResourceName = "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\SM\\Tree\\MainGeometry.png"
            };
            

            TreeViewNodeProvider HdMainNode = new TreeViewNodeProvider("Hosted Metal Details",
                new ObservableCollectionEx<ITreeViewTabProvider>(){
                    hdCommonDimensioningInViewTabProvider,
                    hdDimensioningRulesTabProvider,
                    hdSlitOnEqualityTabProvider
                },
                "HostedNestedDetails")
            {
                ImageResourceName = "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\SM\\Tree\\HostedDetails.png"
            };


            TreeViewNodeProvider HmMainNode = new TreeViewNodeProvider("Hosted Concrete Details",
            new ObservableCollectionEx<ITreeViewTabProvider>(){
                    hmCommonDimensioningInViewTabProvider,
                    hmDimensioningRulesTabProvider,
                    hmSlitOnEqualityTabProvider
                },
                "HostedNestedMasses")
            {
                ImageResourceName = "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\SM\\Tree\\HostedMasses.png"
            };
            
            TreeViewNodeProvider smartDimensioningNode = new TreeViewNodeProvider("Smart Dimensions",
            new ObservableCollectionEx<ITreeViewTabProvider>(){
                    smartDimensioningTabProvider
                },
                "SmartDimensions")
            {
                ImageResourceName = "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\SM\\Tree\\SmartDimensions.png"
            };


            


            TreeNodes.Add(MainNode);
            TreeNodes.Add(HdMainNode);
            TreeNodes.Add(HmMainNode);
            TreeNodes.Add(smartDimensioningNode);



            RebarParallelAndPerpendicularTabProvider rebarParallelAndPerpendicularTabProvider = new RebarParallelAndPerpendicularTabProvider();
            RebarDimRulesTabProvider rebarDimRulesTabProvider = new RebarDimRulesTabProvider();
            RebarSplitOnEqualityTabProvider rebarSplitOnEqualityTabProvider = new RebarSplitOnEqualityTabProvider();

            RebarParallelBarSetsInViewTabProvider rebarParallelBarSetsInViewTabProvider = new RebarParallelBarSetsInViewTabProvider();
            RebarSingleBarInViewTabProvider rebarSingleBarInViewTabProvider = new RebarSingleBarInViewTabProvider();

            TreeViewNodeProvider rebarNode = new TreeViewNodeProvider("Rebar Bars",
            new ObservableCollectionEx<ITreeViewTabProvider>(){
                rebarParallelAndPerpendicularTabProvider,
                rebarDimRulesTabProvider,
                rebarParallelBarSetsInViewTabProvider,
                rebarSingleBarInViewTabProvider,
                rebarSplitOnEqualityTabProvider
                },
                "Rebar")
            {
                ImageResourceName = "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\SM\\Tree\\Rebars.png"
            };



            TreeNodes.Add(rebarNode);



            DimensionPriorityTabProvider DimenisonPriorityTabProvider = new DimensionPriorityTabProvider();
            TreeViewNodeProvider dimPrioritiyNode = new TreeViewNodeProvider("Dimensioning Priority & Notes",
            new ObservableCollectionEx<ITreeViewTabProvider>(){
                    DimenisonPriorityTabProvider
                },
                "DimPriority")
            {
                ImageResourceName = "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\SM\\Tree\\DimensioningPriority.png"
            };

            TreeNodes.Add(dimPrioritiyNode);


            NotePositioningTabProvider notePositioningTabProvider = new NotePositioningTabProvider();
            TreeViewNodeProvider notePositioningNode = new TreeViewNodeProvider("Note Positioning",
            new ObservableCollectionEx<ITreeViewTabProvider>(){
                    notePositioningTabProvider
                },
                "DimPriority")
            {
                ImageResourceName = "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\SM\\Tree\\NotePositioning.png"
            };

            TreeNodes.Add(notePositioningNode);




            // Visibility is read once, here. SettingsChangeed never touches IsVisible, so changing
            // HideOldUiOptions later leaves these three nodes as they are.
            HdMainNode.IsVisible = !_sas.HideOldUiOptions;
            HmMainNode.IsVisible = !_sas.HideOldUiOptions;
            rebarNode.IsVisible = !_sas.HideOldUiOptions;

            // One refresh with null arguments sets the starting pictures. The handler does not
            // read sender or e, so the nulls are harmless.
            SettingsChangeed(null, null);
        }

        /// <summary>
        /// Refreshes every tab of every node whenever any subscribed setting changes, not only the
        /// tab the change belongs to. For each tab, GetMethod looks up a public method named
        /// RefreshTabImages. Tabs without one give null and are skipped by the ?. call. A method
        /// that throws, or overloads that make the lookup ambiguous, are caught per tab, so the
        /// loop goes on to the next tab.
        /// </summary>
        public void SettingsChangeed(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                // The outer catch covers failures of the walk itself. Examples are TreeNodes or a
                // tab collection changing during enumeration, or an entry of TreeNodes that is not
                // a TreeViewNodeProvider, since the foreach casts each one.
                foreach (TreeViewNodeProvider node in TreeNodes)
                {
                    foreach (ITreeViewTabProvider tab in node.TabsProvider)
                    {
                        try
                        {
                            MethodInfo method = tab.GetType().GetMethod("RefreshTabImages");
                            // The settings go in a one-element argument array, so the target must
                            // take exactly one parameter that accepts SmartAssembliesSettingsVM.
                            // Any other signature makes Invoke throw, and the catch below swallows
                            // that.
                            method?.Invoke(tab, new Object[] { SAS });
                        }
                        catch
                        {

                        }
                    }
                }
            }
            catch
            {

            }
        }
    }
}
