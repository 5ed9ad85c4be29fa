using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies;
using TelvaVia.Utilities.AppDomainUtils;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.Assembly.TemplateProject
{
    /// <summary>Brings the standards of the template project, and the library's annotation symbols, into the model.</summary>
    public static class TemplateProjectLocationService
    {
        /// <summary>
        /// Copies the types of the template project (title blocks, view, dimension and text types, ...)
        /// that the model has no type of that name for. Failed when no usable template is set.
        /// </summary>
        public static Result TransferProjectStandarts(UIApplication uiApp, bool silent)
        {
            string path = ConfigureRevitTemplateFilesConfig.GetSettings(false)?.GetSelectedPath() ?? "";
            if (!RvtFileInCurrentRevitVersionValidator.Validate(path))
            {
                if (!silent)
                {
                    TaskDialog.Show("Transfer Project Standards", "No template project of this Revit version is set. Set one in the Revit template file path configuration.");
                }
                return Result.Failed;
            }
            Document document = uiApp.ActiveUIDocument.Document;
            Document template = uiApp.Application.OpenDocumentFile(path);
            try
            {
                var existing = new HashSet<string>(new FilteredElementCollector(document).WhereElementIsElementType().Select(t => t.GetType().Name + "|" + t.Name));
                List<ElementId> missing = new FilteredElementCollector(template).WhereElementIsElementType()
                    .Where(t => !existing.Contains(t.GetType().Name + "|" + t.Name)).Select(t => t.Id).ToList();
                if (missing.Count > 0)
                {
                    using (var transaction = new Transaction(document, "Transfer Project Standards"))
                    {
                        transaction.Start();
                        ElementTransformUtils.CopyElements(template, missing, document, null, new CopyPasteOptions());
                        transaction.Commit();
                    }
                }
            }
            finally
            {
                template.Close(false);
            }
            return Result.Succeeded;
        }

        /// <summary>Loads the annotation families (.rfa) of the library's "Annotations" folder that the model has not loaded yet.</summary>
        public static Result LoadAnnotationSymbols(Document document, string transactionName, bool silent)
        {
            string folder = Path.Combine(ConfigAppDomain.GetComponentLibaryPathToMetricOrImperial(), "Annotations");
            if (!Directory.Exists(folder))
            {
                if (!silent)
                {
                    TaskDialog.Show(transactionName, "The library has no annotation symbols folder: " + folder);
                }
                return Result.Failed;
            }
            using (var transaction = new Transaction(document, transactionName))
            {
                transaction.Start();
                foreach (string file in Directory.GetFiles(folder, "*.rfa").OrderBy(f => f))
                {
                    document.LoadFamily(file, out Family family);
                }
                transaction.Commit();
            }
            return Result.Succeeded;
        }
    }
}
