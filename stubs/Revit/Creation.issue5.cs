// Stand-in for the Revit API (Autodesk.Revit.Creation.Document.NewDimension): a linear dimension in a view,
// added to the model.
using System;
using System.Linq;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.Creation
{
    public partial class Document
    {
        public Dimension NewDimension(View view, Line line, ReferenceArray references) => NewDimension(view, line, references, null);

        public Dimension NewDimension(View view, Line line, ReferenceArray references, DimensionType dimensionType)
        {
            if (view == null) throw new ArgumentNullException(nameof(view));
            if (line == null) throw new ArgumentNullException(nameof(line));
            if (references == null) throw new ArgumentNullException(nameof(references));
            if (references.Size < 2) throw new Autodesk.Revit.Exceptions.ArgumentException("A dimension needs at least two references.");
            var dimension = new Dimension { OwnerViewId = view.Id };
            dimension.Measure(document, line, references);
            // without a type the document's first dimension type is used, as Revit uses its default one
            dimension.TypeId = (dimensionType ?? document.Elements.OfType<DimensionType>().FirstOrDefault())?.Id ?? ElementId.InvalidElementId;
            return document.AddNew(dimension);
        }
    }
}
