/*
 * Restricts a Revit face pick: every element passes, and a picked reference is accepted only when
 * it resolves to a face whose normal VectorUtils.IsVectorsEqualAnySide matches against the stored
 * direction.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;
using TelvaVia.Geometry;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.Selection.Filters.NonFrameElements
{
	public class LocationLineBasedElementFaceByDirection : ISelectionFilter
	{
		readonly XYZ _directionAnySide;
		Document _doc;

		public LocationLineBasedElementFaceByDirection(Document doc, XYZ directionAnySide)
		{
			_doc = doc;

			_directionAnySide = directionAnySide;
		}

		public bool AllowElement(Element elem)
		{
			return true;
		}

		public bool AllowReference(Reference reference, XYZ position)
		{
			FaceAndTransfom faceMaterial = GetFaceFromReference(reference);

			// A reference that FaceUtils cannot resolve to a face is rejected here, before
			// GetNormal could be called on null.
			if (faceMaterial == null)
				return false;

			XYZ faceNormal = faceMaterial.GetNormal();

			bool result = VectorUtils.IsVectorsEqualAnySide(faceNormal, _directionAnySide);

			return result;
		}

		public FaceAndTransfom GetFaceFromReference(Reference r)
		{
			FaceAndTransfom faceMaterial = FaceUtils.GetFaceFromReference(r, _doc);

			return faceMaterial;
		}
	}



}
