using Autodesk.Revit.DB;
using TelvaVia.Revit.FramingDimensioning.Common.Providers.ParameterProviders;

namespace TelvaVia.Revit.FramingDimensioning.BusinessLogic.Measure
{
    /// <summary>
    /// Makes the evaluator for a document; without a parameters provider it reads the document's
    /// available parameters itself.
    /// </summary>
    public class TextNoteFormuleEvaluatorFactory
    {
        private readonly Document _doc;
        private readonly ISmartDimensionsAvailableParameterFilters _parameters;

        public TextNoteFormuleEvaluatorFactory(Document doc, ISmartDimensionsAvailableParameterFilters parameters)
        {
            _doc = doc;
            _parameters = parameters;
        }

        public TextNoteFormulaEvaluator Create()
        {
            return new TextNoteFormulaEvaluator(_parameters ?? SmartDimensionsAvailableParametersProvider.Create(_doc));
        }
    }
}
