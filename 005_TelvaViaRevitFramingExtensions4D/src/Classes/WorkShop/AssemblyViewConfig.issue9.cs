using System.Linq;
using Autodesk.Revit.DB;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop
{
    public partial class AssemblyViewConfig
    {
        /// <summary>Element tags are placed with leaders.</summary>
        public bool TagWithLeaders { get; set; }

        /// <summary>
        /// The configured view a view of an assembly was made from: views are named
        /// "assembly name - view name"; null for a view made otherwise.
        /// </summary>
        public AssemblyViewConfigItem GetViewParameters(View view)
        {
            return AssemblyViewConfigItems.FirstOrDefault(i => view.Name == i.ViewName || view.Name.EndsWith(" - " + i.ViewName));
        }
    }

    public partial class AssemblyViewConfigItem
    {
        /// <summary>The view shows the gravity point of the main element, with its dimensions.</summary>
        public bool GravityPointIsVisible { get; set; }

        /// <summary>The view gets the grids of the steel details.</summary>
        public bool InsertGrids { get; set; }

        /// <summary>The tag the view's elements get.</summary>
        public AssemblyViewTagTemplate TagTemplate { get; set; }

        public bool IsGridsInsertable()
        {
            return InsertGrids;
        }
    }

    /// <summary>Whether, and with which tag type, the elements of a view are tagged.</summary>
    public class AssemblyViewTagTemplate
    {
        public bool CreateTag { get; set; }

        public int TagTypeId { get; set; } = -1;
    }
}

namespace TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop
{
    public partial class AssemblyViewConfigItem
    {
        /// <summary>The view's role in its assembly (the view's own record of it).</summary>
        public static RevitAssemblyViewType GetViewType(Autodesk.Revit.DB.View view)
        {
            return view.GetViewType();
        }
    }
}

namespace TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop
{
    /// <summary>The smart tagging reads a view's configuration through IViewConfig.</summary>
    public partial class AssemblyViewConfig : IViewConfig
    {
        public IViewConfigItem GetIViewParameters(View view)
        {
            return GetViewParameters(view);
        }
    }

    public partial class AssemblyViewConfigItem : IViewConfigItem
    {
        /// <summary>The view's role in the assembly.</summary>
        public RevitAssemblyViewType AssemblieViewType { get; set; }

        /// <summary>The smart tags the view gets.</summary>
        public SmartTags.TaggingTemplate TaggingTemplate { get; set; }
    }
}
