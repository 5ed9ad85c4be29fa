/*
 * Bundles everything an editor needs for one row of nogging blocks: the row's settings, the Revit
 * document and types filter, the configuration and middle stud framing it sits in, an event
 * aggregator, and the add-on element models it may be tied to. The constructor only stores its
 * twelve arguments in get-only properties, so the object's links are fixed once built.
 * GetIndexString turns the inherited zero-based Index into the Roman suffix that tells rows apart.
 */
using Autodesk.Revit.DB;
using Prism.Events;
using TelvaVia.CommonControls.Filtering.Implementations.Persistance;
using TelvaVia.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.Config;
using TelvaVia.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.ViewModel.Blocking;
using TelvaVia.Revit.FramingExtensions4D.Classes.Mark;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.ViewModel.Noggings
{
    /// <summary>
    /// The editor model of a row of nogging blocks. It edits its settings object itself and is
    /// linked to the add-on element it belongs to, if any.
    /// </summary>
    public class NoggingBlockVm : NoggingVmBase
    {
        /// <summary>
        /// No argument is checked for null, and nothing ties the vertical, horizontal and general
        /// add-on element arguments to one another.
        /// </summary>
        public NoggingBlockVm(NoggingBlock settings, bool extendEndsEnabled, StudType middleStudsFraming, ConfigurationType configType,
            bool isBottomNogging, TypesFilter filterTypes, Document doc, TypeOfNogging noggingType, IEventAggregator eventAggregator,
            VerAdditionalElementVM verticalAdditionalElement, HorAdditionalElementVM horizontalAdditionalElement,
            NoggingAdditionalElementVmBase noggingAdditionalElementVmBase)
        {
            Settings = settings;
            ExtendEndsEnabled = extendEndsEnabled;
            MiddleStudsFraming = middleStudsFraming;
            ConfigType = configType;
            IsBottomNogging = isBottomNogging;
            FilterTypes = filterTypes;
            Doc = doc;
            NoggingType = noggingType;
            EventAggregator = eventAggregator;
            VerticalAdditionalElement = verticalAdditionalElement;
            HorizontalAdditionalElement = horizontalAdditionalElement;
            NoggingAdditionalElement = noggingAdditionalElementVmBase;
        }

        /// <summary>
        /// Settings is the caller's own object, held by reference, so edits made through it show in
        /// the caller's settings as well.
        /// </summary>
        public NoggingBlock Settings { get; }
        public bool ExtendEndsEnabled { get; }
        public StudType MiddleStudsFraming { get; }
        public ConfigurationType ConfigType { get; }
        public bool IsBottomNogging { get; }
        public TypesFilter FilterTypes { get; }
        public Document Doc { get; }
        public TypeOfNogging NoggingType { get; }
        public IEventAggregator EventAggregator { get; }
        /// <summary>
        /// The typed vertical and horizontal properties sit beside the base-typed
        /// NoggingAdditionalElement, so callers can reach the element either way.
        /// </summary>
        public VerAdditionalElementVM VerticalAdditionalElement { get; }
        public HorAdditionalElementVM HorizontalAdditionalElement { get; }
        public NoggingAdditionalElementVmBase NoggingAdditionalElement { get; }

        public string GetIndexString()
        {
            // Index 8 becomes number 9, which the IX pair matches at once, so the result is " IX"
            // with its leading space.
            return GetRomanNumberFromIndex(Index);
        }
    }
}
