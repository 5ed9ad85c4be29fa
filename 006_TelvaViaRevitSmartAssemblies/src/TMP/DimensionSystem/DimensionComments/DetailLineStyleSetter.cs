/*
 * Finds a document line style by name and applies it to a detail curve, but only if that curve
 * accepts the style. The document's style list is read once, on first use, and reused for every
 * later call, so styles added afterwards are not seen unless the cached list is replaced.
 */
using System.Collections.Generic;
using System.Linq;
using TelvaVia.ElementUtils;
using Autodesk.Revit.DB;

namespace TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.DimensionComments
{
    public class DetailLineStyleSetter : IDetailLineStyleSetter
    {
        private Document _doc;
        List<GraphicsStyle> _lineStyles;

        public DetailLineStyleSetter(Document doc)
        {
            _doc = doc;
        }

        /// <summary>
        /// Lazy cache: the first read fills the list from the document and later reads return the
        /// same list.
        /// </summary>
        List<GraphicsStyle> LineStyles
        {
            get
            {
                if (_lineStyles == null)
                {
                    _lineStyles = GetLineStyles();
                } 

                return _lineStyles;
            }
            set
            {
                _lineStyles = value;
            }
        }

        private List<GraphicsStyle> GetLineStyles()
        {
            //Get the line styles
            return CollectorUtils.GetLineStyles(_doc);
        }

        public void SetDetailLineStyleIfNeeded(DetailCurve line, string lineStyleName)
        {
            if (line != null)
            {
                GraphicsStyle g = LineStyles.Find(x => x.Name == lineStyleName);
                // Name matching is exact and case-sensitive, and the first match wins. If no style
                // has that name, or the curve's allowed style ids do not include it, the curve
                // keeps its current style.
                if(g !=null && line.GetLineStyleIds().Contains(g.Id))
                line.LineStyle = g;
            }
        }
    }
}
