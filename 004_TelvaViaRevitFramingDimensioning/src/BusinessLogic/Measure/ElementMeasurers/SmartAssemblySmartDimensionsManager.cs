using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using TelvaVia.Revit.FramingDimensioning.BusinessLogic.Factories.Helpers;
using ElementTypeGroup = TelvaVia.Revit.FramingDimensioning.BusinessLogic.Model.Rule.Enumerations.ElementTypeGroup;
using TelvaVia.Revit.FramingDimensioning.Common.Providers.ParameterProviders;
using TelvaVia.Revit.FramingDimensioning.DataAccess.Repositories;
using TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig;
using TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem;
using TelvaVia.WorkshopDrawings.TextNote;

namespace TelvaVia.Revit.FramingDimensioning.BusinessLogic.Measure.ElementMeasurers
{
    /// <summary>
    /// Dimensions the elements of an assembly view by the smart dimensions rules: the rule kept on an
    /// element, else the rule of the configuration in use that fits it. Each element whose rule
    /// measures gets the dimensions its rule gives; the dimensions keep the rule and are recorded for
    /// the view.
    /// </summary>
    public class SmartAssemblySmartDimensionsManager<T> where T : View
    {
        private readonly UIDocument _uiDoc;
        private readonly IUseSmartDimensionsSettings _settings;
        private readonly string _configurationsPath;

        /// <summary>The configurations are read from configurationsPath, by default the "FrameDimensioning" folder.</summary>
        public SmartAssemblySmartDimensionsManager(UIDocument uiDoc, IUseSmartDimensionsSettings settings,
            ISmartDimensionsAvailableParameterFilters parameterFilters, string configurationsPath = null)
        {
            _uiDoc = uiDoc;
            _settings = settings;
            _configurationsPath = configurationsPath ?? SmartDimensionConfigurationRepository.GetPathToFrameDimensioningNewConfigurationsMainFolder();
        }

        /// <summary>
        /// The dimensions made, each with its rule. Nothing is made unless the settings hand the
        /// dimensioning to the smart dimensions.
        /// </summary>
        public IEnumerable<Tuple<Dimension, DimensionMeasure>> CreateDimensions(T view, ref IList<DimensionAndTag> tags,
            ref DimensionPersister persister,
            Func<View, FourBoundingPlanes, FourBoundingPlanes, ITextNotePossitionStrategy> textNotePossitionStrategy)
        {
            var result = new List<Tuple<Dimension, DimensionMeasure>>();
            if (_settings == null || !_settings.UseSmartDimensionCofiguration) return result;

            if (persister == null) persister = new DimensionPersister(view);
            var settingsPersister = new DimensionSettingsPersister();
            var measurer = new ElementMeasurerGeneric(_uiDoc);
            List<MeasurementSettingsFromDimensionConfig> rules = SmartDimensionConfigurationRepository.Read(_configurationsPath);

            List<Element> elements = new FilteredElementCollector(view.Document, view.Id)
                .WhereElementIsNotElementType().ToElements()
                .Where(x => !(x is Dimension)).ToList();
            foreach (Element element in elements)
            {
                MeasurementSettingsFromDimensionConfig rule = settingsPersister.Provide(element) ?? FindRule(element, rules);
                if (rule?.Rule == null || !rule.Rule.Measure) continue;

                foreach (MeasurementBase measurement in measurer.GetMeasurements(element, rule.Rule, view))
                {
                    Dimension dimension = measurer.Dimensioner.Dimension(view, measurement);
                    if (dimension == null) continue;
                    settingsPersister.SetValue(dimension, rule);
                    result.Add(Tuple.Create(dimension, new DimensionMeasure(rule)));
                }
            }

            persister.SaveDimensions(result.Select(x => x.Item1));
            return result;
        }

        /// <summary>
        /// The configuration's rule for the element: the rule that names the element's category, else
        /// the rule of the element's group.
        /// </summary>
        private static MeasurementSettingsFromDimensionConfig FindRule(Element element, List<MeasurementSettingsFromDimensionConfig> rules)
        {
            int? category = element.Category?.Id.IntegerValue;
            MeasurementSettingsFromDimensionConfig byCategory =
                rules.FirstOrDefault(r => int.TryParse(r.RuleCategory, out int ruleCategory) && ruleCategory == category);
            if (byCategory != null) return byCategory;
            ElementTypeGroup? group = ElementGroupingByMeasureConfig.GetGroup(element);
            return group == null ? null
                : rules.FirstOrDefault(r => Enum.TryParse(r.RuleGroupId, out ElementTypeGroup ruleGroup) && ruleGroup == group);
        }
    }
}
