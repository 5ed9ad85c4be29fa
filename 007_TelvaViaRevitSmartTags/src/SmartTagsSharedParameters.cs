using System.IO;
using Autodesk.Revit.DB;

namespace TelvaVia.Revit.SmartTags
{
    /// <summary>
    /// The shared parameters smart tagging needs: the views' text parameter that records the smart
    /// tags placed in them ("SmartViewTags").
    /// </summary>
    public static class SmartTagsSharedParameters
    {
        public const string GroupName = "SmartTags";
        public const string SmartViewTags = "SmartViewTags";

        /// <summary>
        /// Binds the parameters to their categories when the document lacks them. The definitions
        /// come from the application's shared parameter file (a file beside the temporary files
        /// when none is set); the application's setting is restored afterwards. Needs an open
        /// transaction.
        /// </summary>
        public static void Create(Document doc)
        {
            var app = doc.Application;
            string userFile = app.SharedParametersFilename;
            try
            {
                if (string.IsNullOrEmpty(userFile) || !File.Exists(userFile))
                {
                    string file = Path.Combine(Path.GetTempPath(), "SmartTagsSharedParameters.txt");
                    if (!File.Exists(file))
                    {
                        File.WriteAllText(file, "");
                    }
                    app.SharedParametersFilename = file;
                }
                DefinitionFile definitionFile = app.OpenSharedParameterFile();
                DefinitionGroup group = definitionFile.Groups.get_Item(GroupName) ?? definitionFile.Groups.Create(GroupName);
                Definition definition = group.Definitions.get_Item(SmartViewTags) ??
                                        group.Definitions.Create(new ExternalDefinitionCreationOptions(SmartViewTags, ParameterType.Text));
                if (!doc.ParameterBindings.Contains(definition))
                {
                    var categories = new CategorySet();
                    categories.Insert(Category.GetCategory(doc, BuiltInCategory.OST_Views));
                    doc.ParameterBindings.Insert(definition, new InstanceBinding(categories), BuiltInParameterGroup.PG_DATA);
                }
            }
            finally
            {
                app.SharedParametersFilename = userFile;
            }
        }
    }
}
