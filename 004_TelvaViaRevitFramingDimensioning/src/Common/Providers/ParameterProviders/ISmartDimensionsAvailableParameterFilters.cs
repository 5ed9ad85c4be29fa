using System.Collections.Generic;
using Autodesk.Revit.DB;
using TelvaVia.Common.Filtering.Interfaces;

namespace TelvaVia.Revit.FramingDimensioning.Common.Providers.ParameterProviders
{
    /// <summary>The parameters elements can be filtered by, per category id.</summary>
    public interface ISmartDimensionsAvailableParameterFilters
    {
        Dictionary<int, List<IFilterBy<Element, Parameter, object>>> CachedParametersByCategory { get; }
    }
}
