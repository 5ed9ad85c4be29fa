/*
 * Adds the notes and underlines of a section view's dimensions. The constructor only stores the
 * settings, the two sets of bounding planes, the view and two helpers.
 * CreateTextNotesJoinCornersAndTexNoteLines then picks one text note type and asks the note
 * annotater for the notes of each kind of dimension in turn. It hands all of those notes together
 * to the underline placer, so lines are drawn only after every note exists. Every element created
 * along the way, notes first and then lines, is returned to the caller.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using TelvaVia.Revit.FramingDimensioning.Common.Providers.ParameterProviders;
using TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig;
using TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.Priority;
using TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.DimensionComments;

namespace TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem
{
    /// <summary>
    /// Writes the notes beside a view's dimensions (SmartAssembliesDefaultTextNoteAnnotater, one
    /// pass per kind of dimension) and then their underlines and joined corners
    /// (TexNoteUnderlinePlacer).
    /// </summary>
    public class DimensionsAnnotater
    {
        readonly SmartAssembliesSettingsVM _settings;
        /// <summary>
        /// The bounds of the element and of the outermost dimensions; they are only passed on to
        /// the note annotater.
        /// </summary>
        readonly FourBoundingPlanes _elementPlanes;
        readonly FourBoundingPlanes _lastDimensionPlanes;
        readonly View _view;
        readonly IDetailLineStyleSetter _detailLineStyleSetter;
        readonly ISmartDimensionsAvailableParameterFilters _documentParameterProvider;

        public DimensionsAnnotater(SmartAssembliesSettingsVM settings, FourBoundingPlanes elementPlanes, FourBoundingPlanes lastDimensionPlanes,
            View view, IDetailLineStyleSetter detailLineStyleSetter, ISmartDimensionsAvailableParameterFilters documentParameterProvider)
        {
            _settings = settings;
            _elementPlanes = elementPlanes;
            _lastDimensionPlanes = lastDimensionPlanes;
            _view = view;
            _detailLineStyleSetter = detailLineStyleSetter;
            _documentParameterProvider = documentParameterProvider;
        }

        /// <summary>
        /// The notes of all the labelled dimensions (the rows of both sides: sumOne across, sumTwo
        /// up), then their lines; returns every element created.
        /// </summary>
        public List<Element> CreateTextNotesJoinCornersAndTexNoteLines(Element mainElement, List<DimensionInfo> all,
            List<DimensionInfo> sumOne, List<DimensionInfo> sumTwo)
        {
            var created = new List<Element>();
            // Only section views get notes; any other view gets the empty list and nothing is
            // created.
            if (!(_view is ViewSection section))
                return created;
            var doc = _view.Document;
            // The type saved in the settings is used first; when it cannot be found in this
            // document, the document's default text note type is used.
            TextNoteType tnType = _settings.DimesnionPrioritys.DimensionTextNoteType.GetSavedType<TextNoteType>(doc)
                ?? doc.GetElement(doc.GetDefaultElementTypeId(ElementTypeGroup.TextNoteType)) as TextNoteType;
            // For a given dimension, the lambda gives the annotater the measured elements of every
            // entry holding that same dimension; placeholder entries, which have no dimension,
            // never match.
            var placer = new SmartAssembliesDefaultTextNoteAnnotater(_elementPlanes, _lastDimensionPlanes, _settings, tnType, section,
                d => all.Where(x => x.Dimension?.Id == d.Id).SelectMany(x => x.Elements).ToList(), _documentParameterProvider);
            var notes = new List<TextNoteExtendedInfo>();
            // Kinds are taken from all entries, placeholders included; each distinct kind is one
            // pass, so a kind with several rows gets all its notes from a single call.
            foreach (var kind in all.Select(x => x.DimensionType).Distinct().ToList())
                notes.AddRange(placer.CreateTextNotes(all, kind, PriorityOf(kind)));
            // Entries without a note object still go to the underline placer below; only the notes
            // that exist are returned here.
            created.AddRange(notes.Where(x => x.TNote != null).Select(x => x.TNote));
            created.AddRange(new TexNoteUnderlinePlacer(_view, _settings, notes, _detailLineStyleSetter).CreateTextNoteLines());
            return created;
        }

        /// <summary>The priority entry whose note settings a kind of dimension follows.</summary>
        static DimensionableItemType PriorityOf(DimensioningType kind)
        {
            switch (kind)
            {
                // Both totals share one priority entry, so height and width notes follow the same
                // settings.
                case DimensioningType.TotalHeight:
                case DimensioningType.TotalWidth: return DimensionableItemType.TotalDimenison;
                case DimensioningType.Openings: return DimensionableItemType.Opening;
                case DimensioningType.ClosedLoopHole: return DimensionableItemType.ClosedLoopHole;
                case DimensioningType.GravityPoint: return DimensionableItemType.GravityPoint;
                case DimensioningType.Grid: return DimensionableItemType.GridSize;
                case DimensioningType.HostedDetailsSteel: return DimensionableItemType.HostedSteelElements;
                case DimensioningType.HostedMassesConrete: return DimensionableItemType.HostedMass;
                case DimensioningType.Rebar: return DimensionableItemType.Rebar;
                case DimensioningType.SmartDimensions: return DimensionableItemType.SmartDimensions;
                // CUSTOM and DoublePositionJoined have no case of their own and reach here, so
                // they follow the cuts' note settings.
                default: return DimensionableItemType.CUTS;
            }
        }
    }
}
