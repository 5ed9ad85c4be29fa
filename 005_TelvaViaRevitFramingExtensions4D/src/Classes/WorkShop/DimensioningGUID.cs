namespace TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop
{
    /// <summary>The dimensioning configuration a view uses; "-1" for none.</summary>
    public class DimensioningGUID
    {
        public string GUID { get; set; } = "-1";
    }
}
