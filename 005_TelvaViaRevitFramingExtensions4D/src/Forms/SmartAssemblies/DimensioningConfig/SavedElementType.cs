using System.Linq;

namespace TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig
{
    /// <summary>A Revit element type chosen in the settings, kept by its name.</summary>
    public class SavedElementType
    {
        public string Name { get; set; } = "";

        /// <summary>The type of class T named so in the document; null when there is none.</summary>
        public T GetSavedType<T>(Autodesk.Revit.DB.Document doc) where T : Autodesk.Revit.DB.Element
        {
            return new Autodesk.Revit.DB.FilteredElementCollector(doc).OfClass(typeof(T)).Cast<T>().FirstOrDefault(x => x.Name == Name);
        }

        /// <summary>The dimension type named so; the document's first dimension type when there is none.</summary>
        public Autodesk.Revit.DB.DimensionType GetDimensionType(Autodesk.Revit.DB.Document doc)
        {
            return GetSavedType<Autodesk.Revit.DB.DimensionType>(doc)
                ?? new Autodesk.Revit.DB.FilteredElementCollector(doc).OfClass(typeof(Autodesk.Revit.DB.DimensionType)).Cast<Autodesk.Revit.DB.DimensionType>().FirstOrDefault();
        }
    }
}
