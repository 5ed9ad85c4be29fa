using Autodesk.Revit.DB;

namespace TelvaVia.Revit.FramingDimensioning.DataAccess.Repositories
{
    /// <summary>
    /// The dimension types of the document.
    /// </summary>
    public class DimensionTypesRepository
    {
        private readonly DocumentContainer _docH;

        public DimensionTypesRepository(DocumentContainer docH)
        {
            _docH = docH;
        }

        /// <summary>
        /// The dimension type with the id, or null when the id is not a dimension type of the document
        /// (the dimension then takes the document's default type).
        /// </summary>
        public DimensionType GetDimensionType(ElementId id)
        {
            return id == null ? null : _docH.Doc.GetElement(id) as DimensionType;
        }
    }
}
