namespace TelvaVia.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.Config
{
    /// <summary>The noggings of an element; Block holds them when they are blocks between studs.</summary>
    public class NoggingSettings
    {
        public NoggingBlock Block { get; set; } = new NoggingBlock();
    }
}
