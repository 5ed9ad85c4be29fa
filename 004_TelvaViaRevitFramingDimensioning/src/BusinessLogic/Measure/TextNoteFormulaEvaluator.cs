using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Autodesk.Revit.DB;
using TelvaVia.Common.Filtering.Interfaces;
using TelvaVia.Revit.FramingDimensioning.Common.Providers.ParameterProviders;
using TelvaVia.WorkshopDrawings.TextNote;

namespace TelvaVia.Revit.FramingDimensioning.BusinessLogic.Measure
{
    /// <summary>
    /// Writes the note of a smart dimension: the rule's text, then its formula with each
    /// "[token]" replaced: "[Count]" by the number of (distinct) elements the dimension counts, any other
    /// token by the values (distinct, joined by ", ") of the parameter of that name or Guid among
    /// the parameters available for the rule's category. Unknown tokens stay as written.
    /// </summary>
    public class TextNoteFormulaEvaluator
    {
        private const string CountToken = "Count";
        private static readonly Regex Token = new Regex(@"\[([^\[\]]+)\]");
        private readonly ISmartDimensionsAvailableParameterFilters _parameters;

        public TextNoteFormulaEvaluator(ISmartDimensionsAvailableParameterFilters parameters)
        {
            _parameters = parameters;
        }

        public string GetDimensionComment(Dimension dimension, string formula, TextNoteText text,
            Func<Dimension, List<Element>> getElementsForCount, string ruleCategoryId, string ruleGroupId)
        {
            string fixedText = text?.Text ?? "";
            if (string.IsNullOrWhiteSpace(formula))
                return fixedText;

            // Each element counts once; only those of the rule's category when the category is known.
            List<Element> elements = (getElementsForCount?.Invoke(dimension) ?? new List<Element>()).Where(e => e != null).Distinct().ToList();
            List<IFilterBy<Element, Parameter, object>> filters = null;
            if (int.TryParse(ruleCategoryId, out int categoryId))
            {
                elements = elements.Where(e => e?.Category?.Id.IntegerValue == categoryId).ToList();
                _parameters?.CachedParametersByCategory?.TryGetValue(categoryId, out filters);
            }

            string value = Token.Replace(formula, m =>
            {
                string name = m.Groups[1].Value.Trim();
                if (string.Equals(name, CountToken, StringComparison.OrdinalIgnoreCase))
                    return elements.Count.ToString();
                var filter = filters?.FirstOrDefault(f => f.Guid == name) ?? filters?.FirstOrDefault(f => f.Name == name);
                if (filter == null)
                    return m.Value;
                return string.Join(", ", elements.Select(e => filter.ValueProvider.Provide(e)?.ToString())
                    .Where(v => !string.IsNullOrEmpty(v)).Distinct());
            });
            return string.IsNullOrEmpty(fixedText) ? value : fixedText + " " + value;
        }
    }
}
