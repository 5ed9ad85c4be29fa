// Stand-in for the Revit API (Autodesk.Revit.DB.Units, FormatOptions, UnitUtils, DisplayUnitType, UnitType): a
// project's length display unit (millimetres in a metric project, feet in an imperial one) and conversion to it.
namespace Autodesk.Revit.DB
{
    public enum UnitType { UT_Length }

    public enum DisplayUnitType { DUT_MILLIMETERS, DUT_DECIMAL_FEET }

    public partial class FormatOptions
    {
        public FormatOptions(DisplayUnitType displayUnits) { DisplayUnits = displayUnits; }
        public DisplayUnitType DisplayUnits { get; set; }
    }

    public partial class Units
    {
        private readonly DisplayUnit _system;
        public Units(DisplayUnit system) { _system = system; }
        public FormatOptions GetFormatOptions(UnitType unitType) =>
            new FormatOptions(_system == DisplayUnit.IMPERIAL ? DisplayUnitType.DUT_DECIMAL_FEET : DisplayUnitType.DUT_MILLIMETERS);
    }

    public static partial class UnitUtils
    {
        public static double ConvertFromInternalUnits(double value, DisplayUnitType unit) =>
            unit == DisplayUnitType.DUT_MILLIMETERS ? value * 304.8 : value;
    }

    public partial class Document
    {
        public Units GetUnits() => new Units(DisplayUnitSystem);
    }

    public enum TextAlignFlags { TEF_ALIGN_LEFT = 2, TEF_ALIGN_RIGHT = 4, TEF_ALIGN_CENTER = 8, TEF_ALIGN_TOP = 256, TEF_ALIGN_BOTTOM = 512, TEF_ALIGN_MIDDLE = 1024 }

    public partial class Outline
    {
        /// <summary>The other outline lies inside this one (within tolerance).</summary>
        public bool ContainsOtherOutline(Outline other, double tolerance) =>
            Contains(other.MinimumPoint, tolerance) && Contains(other.MaximumPoint, tolerance);
    }

    public partial class FaceArray
    {
        public FaceArrayIterator ForwardIterator() => new FaceArrayIterator(this);
    }

    public partial class FaceArrayIterator
    {
        private readonly FaceArray _faces;
        private int _index = -1;
        public FaceArrayIterator(FaceArray faces) { _faces = faces; }
        public bool MoveNext() => ++_index < _faces.Count;
        public object Current => _faces[_index];
        public void Reset() { _index = -1; }
    }

    public partial class GeometryElement : System.IDisposable
    {
        public void Dispose() { }
    }
}

namespace Autodesk.Revit.Creation
{
    public partial class Application
    {
        public Autodesk.Revit.DB.Options NewGeometryOptions() => new Autodesk.Revit.DB.Options();
    }
}

namespace Autodesk.Revit.ApplicationServices
{
    public partial class Application
    {
        public Autodesk.Revit.Creation.Application Create { get; } = new Autodesk.Revit.Creation.Application();
    }
}

namespace Autodesk.Revit.DB
{
    public partial class Category
    {
        /// <summary>Elements of the category are shown in the view (not hidden there).</summary>
        public bool get_Visible(View view) => view == null || !view.GetCategoryHidden(Id);
    }

    public partial class View
    {
        private readonly System.Collections.Generic.HashSet<ElementId> _hiddenCategories = new System.Collections.Generic.HashSet<ElementId>();
        public bool GetCategoryHidden(ElementId categoryId) => _hiddenCategories.Contains(categoryId);
    }
}
