using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using TelvaVia.Common.ValueProviders.Interfaces;
using TelvaVia.Revit.FramingDimensioning.BusinessLogic.Measure.ElementMeasurers;
using TelvaVia.Revit.FramingDimensioning.Common.Factories;

namespace TelvaVia.Revit.FramingDimensioning.DataAccess.Repositories
{
    /// <summary>
    /// Keeps, for an element of an open document (a dimension made by the smart dimensions, or an
    /// element measured by them), the settings of the rule it goes with.
    /// </summary>
    public class DimensionSettingsPersister : IValueProvider<Element, MeasurementSettingsFromDimensionConfig>
    {
        private static readonly ConditionalWeakTable<Document, Dictionary<int, MeasurementSettingsFromDimensionConfig>> Kept =
            new ConditionalWeakTable<Document, Dictionary<int, MeasurementSettingsFromDimensionConfig>>();

        /// <summary>The settings kept for the element; null when it has none.</summary>
        public MeasurementSettingsFromDimensionConfig Provide(Element element)
        {
            if (element?.Document == null || !Kept.TryGetValue(element.Document, out var settings)) return null;
            return settings.TryGetValue(element.Id.IntegerValue, out var value) ? value : null;
        }

        public void SetValue(Element element, MeasurementSettingsFromDimensionConfig settings)
        {
            if (element?.Document == null || settings == null) return;
            Kept.GetOrCreateValue(element.Document)[element.Id.IntegerValue] = settings;
        }
    }
}
