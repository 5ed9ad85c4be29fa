using System.Linq;
using TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig;
using TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.Faces;
using TelvaVia.Revit.SmartAssemblies.TMP.ToExtensions;

namespace TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.Config
{
    /// <summary>
    /// Which sides of an element (front, side, back) are dimensioned, and, in a section view,
    /// which of its parts the section shows.
    /// </summary>
    public class VisibilityFilter
    {
        private readonly bool _front;
        private readonly bool _side;
        private readonly bool _back;
        private ViewBoxFilter _sectionFilter;

        /// <summary>
        /// No side is asked for; with no section filter every cut is allowed.
        /// </summary>
        public VisibilityFilter()
        {
        }

        public VisibilityFilter(HostedDetailsVisibility visibility)
        {
            _front = visibility?.Front ?? false;
            _side = visibility?.Side ?? false;
            _back = visibility?.Back ?? false;
        }

        public VisibilityFilter(ElementSidesPriorities priorities)
        {
            _front = priorities?.Front() ?? false;
            _side = priorities?.Side() ?? false;
            _back = priorities?.Back() ?? false;
        }

        public bool Front() => _front;
        public bool Side() => _side;
        public bool Back() => _back;

        /// <summary>
        /// A section filter limits Allow to what the section shows; null removes it.
        /// </summary>
        public void SetSectionFilter(ViewBoxFilter filter)
        {
            _sectionFilter = filter;
        }

        /// <summary>
        /// A cut is allowed unless a section filter is set and none of its faces' elements is
        /// shown in the section.
        /// </summary>
        public bool Allow(ClosedFaceLoop loop)
        {
            if (loop == null)
                return false;
            var doc = FacesUtilities.DOCUMENT;
            if (_sectionFilter == null || doc == null)
                return true;
            return loop.Faces.Any(f => f.Reference == null || _sectionFilter.Allow(doc.GetElement(f.Reference.ElementId)));
        }
    }
}
