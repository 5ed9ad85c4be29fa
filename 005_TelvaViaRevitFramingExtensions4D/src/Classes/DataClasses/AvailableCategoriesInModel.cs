namespace TelvaVia.Revit.FramingExtensions4D.Classes.DataClasses
{
    /// <summary>Which assembly categories the model has elements of (one button each in the category window).</summary>
    public class AvailableCategoriesInModel
    {
        public bool IsArchColumn { get; set; }
        public bool IsWall { get; set; }
        public bool IsFloor { get; set; }
        public bool IsRoof { get; set; }
        public bool IsGenericModel { get; set; }
        public bool IsParts { get; set; }
        public bool IsStrColumn { get; set; }
        public bool IsStrFoundation { get; set; }
        public bool IsStrFraming { get; set; }
    }
}
