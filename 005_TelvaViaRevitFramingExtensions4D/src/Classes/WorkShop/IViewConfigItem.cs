using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.SmartTags;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop
{
    /// <summary>The settings of one view of a workshop drawing: its kind and its tagging configuration.</summary>
    public interface IViewConfigItem
    {
        RevitAssemblyViewType AssemblieViewType { get; }
        TaggingTemplate TaggingTemplate { get; }
    }
}
