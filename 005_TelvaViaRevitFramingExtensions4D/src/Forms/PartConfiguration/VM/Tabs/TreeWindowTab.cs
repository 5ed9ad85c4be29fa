/*
 * Plain tree tab that carries only a caption and a tag, without the hover image switching of the
 * image tab providers.
 */
using TelvaVia.CommonControls.UI.TreeConfiguration.Classes;

namespace TelvaVia.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs
{ 
    public class TreeWindowTab : TreeViewTabProviderBase
    {
        public TreeWindowTab(string displayName, string tag)
        {
            TAG = tag;
            DisplayName = displayName;
        }
    }
}
