// Stand-in for the Revit API (Autodesk.Revit.Creation and Autodesk.Revit.ApplicationServices): what the
// project creates through Document.Create, and the application object.
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

namespace Autodesk.Revit.Creation
{
    public partial class Document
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

        public FamilyInstance NewFamilyInstance(XYZ location, FamilySymbol symbol, StructuralType structuralType) =>
            Place(symbol, new LocationPoint(location), null, null, structuralType);
        public FamilyInstance NewFamilyInstance(XYZ location, FamilySymbol symbol, Level level, StructuralType structuralType) =>
            Place(symbol, new LocationPoint(location), null, level, structuralType);
        public FamilyInstance NewFamilyInstance(XYZ location, FamilySymbol symbol, Element host, StructuralType structuralType) =>
            Place(symbol, new LocationPoint(location), host, null, structuralType);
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
        public FamilyInstance NewFamilyInstance(XYZ location, FamilySymbol symbol, View view) =>
            Place(symbol, new LocationPoint(location), null, null, StructuralType.NonStructural).InView(view);
    }
}

namespace Autodesk.Revit.DB
{
    public partial class FamilyInstance
    {
        internal FamilyInstance InView(View view) { OwnerViewId = view?.Id ?? ElementId.InvalidElementId; return this; }
    }
}

namespace Autodesk.Revit.ApplicationServices
{
    public partial class Application
    {
        public string VersionNumber { get; set; } = "2024";
        public List<Autodesk.Revit.DB.Document> OpenDocuments { get; } = new List<Autodesk.Revit.DB.Document>();
    }
}
