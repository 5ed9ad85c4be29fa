using Autodesk.Revit.DB;
using TelvaVia.Revit.FramingExtensions4D.Classes.Assembly.Validation;

namespace TelvaVia.Truss.AssemblyTT.RT.Workshop
{
    /// <summary>
    /// Checks the name an assembly of a truss would get (the truss's Mark). An empty name asks the
    /// user: cancel means the mark is to be fixed first, skip (offered only when several trusses are
    /// processed) or a closed dialog means the truss is left out.
    /// </summary>
    public class TrussAssemblyNameValidator
    {
        private readonly Element _element;
        private readonly bool _manyElements;

        public TrussAssemblyNameValidator(Element element, bool manyElements)
        {
            _element = element;
            _manyElements = manyElements;
        }

        public ValidationResult Validate(string assemblyName)
        {
            if (!string.IsNullOrWhiteSpace(assemblyName))
            {
                return ValidationResult.Valid;
            }
            string answer = Assembly.PromptToSelectAnswerCreateFrame(_element, Tallenex.Mui.Localization.GetString("cCreateAssembly"), _manyElements);
            return answer == "Cancel" ? ValidationResult.Prompt_UserToFix : ValidationResult.Prompt_Skip;
        }
    }
}
