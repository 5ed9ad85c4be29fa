using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using TelvaVia.Revit.FramingDimensioning.Common.Providers.ParameterProviders;
using TelvaVia.Revit.FramingDimensioning.DataAccess.Repositories;
using TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig;
using TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem;
using TelvaVia.WorkshopDrawings.TextNote;

namespace TelvaVia.Revit.FramingDimensioning.BusinessLogic.Measure.ElementMeasurers
{
    /// <summary>
    /// Dimensions the elements of an assembly view by the smart dimensions rules kept on them: each
    /// element whose rule measures gets the dimensions its rule gives; the dimensions keep the rule
    /// and are recorded for the view.
    /// </summary>
    public class SmartAssemblySmartDimensionsManager<T> where T : View
    {
        private readonly UIDocument _uiDoc;
        private readonly IUseSmartDimensionsSettings _settings;

        public SmartAssemblySmartDimensionsManager(UIDocument uiDoc, IUseSmartDimensionsSettings settings,
            ISmartDimensionsAvailableParameterFilters parameterFilters)
        {
            _uiDoc = uiDoc;
            _settings = settings;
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

            List<Element> elements = new FilteredElementCollector(view.Document, view.Id)
                .WhereElementIsNotElementType().ToElements()
                .Where(x => !(x is Dimension)).ToList();
            foreach (Element element in elements)
            {
                MeasurementSettingsFromDimensionConfig rule = settingsPersister.Provide(element);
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
    }
}
