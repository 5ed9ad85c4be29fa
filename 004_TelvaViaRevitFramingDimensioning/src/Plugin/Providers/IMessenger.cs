namespace TelvaVia.Revit.FramingDimensioning.Plugin.Providers
{
    /// <summary>Tells the user something.</summary>
    public interface IMessenger
    {
        void ShowError(string message, string caption);
    }
}
