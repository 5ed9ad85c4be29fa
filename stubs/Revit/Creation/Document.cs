// Stand-in for the Revit API (Autodesk.Revit.Creation.Document).
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using System;
using System.Linq;
using Autodesk.Revit.DB.Architecture;

namespace Autodesk.Revit.Creation
{
    public class Document
    {
        private readonly Autodesk.Revit.DB.Document document;
        public Document(Autodesk.Revit.DB.Document document) { this.document = document; }

        private FamilyInstance Place(FamilySymbol symbol, Location location, Element host, Level level, StructuralType type)
        {
            var fi = new FamilyInstance
            {
                Category = symbol?.Family?.Category ?? symbol?.Category,
                Name = symbol?.Name ?? "",
                StructuralType = type,
                HostId = host?.Id ?? ElementId.InvalidElementId,
                LevelId = level?.Id ?? ElementId.InvalidElementId,
            };
            fi.Symbol = symbol;
            // a new instance carries the instance parameters its family defines, at their defaults
            foreach (var p in symbol?.Family?.parameters ?? new List<Parameter>()) fi.parameters.Add(p.CopyTo(fi));
            fi.Location = location;
            document.AddNew(fi);
            return fi;
        }
        public FamilyInstance NewFamilyInstance(XYZ location, FamilySymbol symbol, XYZ referenceDirection, Element host, StructuralType structuralType)
        {
            var fi = Place(symbol, new LocationPoint(location), host, null, structuralType);
            fi.HandOrientation = referenceDirection.Normalize();
            return fi;
        }
        public FamilyInstance NewFamilyInstance(Curve curve, FamilySymbol symbol, Level level, StructuralType structuralType)
        {
            var fi = Place(symbol, new LocationCurve(curve), null, level, structuralType);
            if (curve is Line line)
            {
                fi.HandOrientation = line.Direction;
                fi.FacingOrientation = XYZ.BasisZ.CrossProduct(line.Direction).IsZeroLength() ? XYZ.BasisY : XYZ.BasisZ.CrossProduct(line.Direction).Normalize();
            }
            return fi;
        }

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

        public ModelCurve NewModelCurve(Curve geometryCurve, SketchPlane sketchPlane)
        {
            // No check that the curve lies in the sketch plane, whereas Revit throws an
            // ArgumentException for one that does not.
            var curve = new ModelCurve { SketchPlane = sketchPlane, Category = Category.Of(BuiltInCategory.OST_Lines) };
            curve.Location = new LocationCurve(geometryCurve);
            return document.AddNew(curve);
        }

        public RoomTag NewRoomTag(LinkElementId roomId, UV point, ElementId viewId)
        {
            var tag = new RoomTag { TaggedLocalRoomId = roomId.HostElementId, OwnerViewId = viewId };
            tag.Location = new LocationPoint(new XYZ(point.U, point.V, 0));
            document.AddNew(tag);
            return tag;
        }

        /// <summary>A detail line along the curve, drawn in the view.</summary>
        public Autodesk.Revit.DB.DetailCurve NewDetailCurve(Autodesk.Revit.DB.View view, Autodesk.Revit.DB.Curve geometryCurve)
        {
            // Any view is accepted here, whereas Revit refuses views where detail curves cannot be
            // drawn, such as 3D views.
            var line = new Autodesk.Revit.DB.DetailLine { OwnerViewId = view.Id, Location = new Autodesk.Revit.DB.LocationCurve(geometryCurve) };
            return document.AddNew(line);
        }

        /// <summary>A spot elevation of the point on the referenced element, in the view.</summary>
        public Autodesk.Revit.DB.SpotDimension NewSpotElevation(Autodesk.Revit.DB.View view, Autodesk.Revit.DB.Reference reference,
            Autodesk.Revit.DB.XYZ origin, Autodesk.Revit.DB.XYZ bend, Autodesk.Revit.DB.XYZ end, Autodesk.Revit.DB.XYZ refPt, bool hasLeader)
        {
            // Only the view and origin are used, whereas Revit also draws the leader through bend
            // and end and measures the referenced element at refPt.
            return document.AddNew(new Autodesk.Revit.DB.SpotDimension { OwnerViewId = view.Id, Point = origin });
        }
    }
}
