using Autodesk.Revit.DB;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop
{
    /// <summary>One view of an assembly: its name and whether it is made.</summary>
    public class AssemblyViewConfigItem : IViewConfigItem
    {
        public string ViewName { get; set; } = "";

        public bool CreateView { get; set; } = true;

        /// <summary>A view made for the element alone, outside the assembly's sheet.</summary>
        public bool CreateFreeView { get; set; }

        public DimensioningTemplate DimensioningTemplate { get; set; }

        public bool IsCreateViewOrCreateFreeView()
        {
            return CreateView || CreateFreeView;
        }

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

        /// <summary>The view's role in its assembly (the view's own record of it).</summary>
        public static RevitAssemblyViewType GetViewType(Autodesk.Revit.DB.View view)
        {
            return view.GetViewType();
        }

        /// <summary>The view's role in the assembly.</summary>
        public RevitAssemblyViewType AssemblieViewType { get; set; }

        /// <summary>The smart tags the view gets.</summary>
        public SmartTags.TaggingTemplate TaggingTemplate { get; set; }

        /// <summary>The view is brought up to date (made again where needed) by an update.</summary>
        public bool UpdateView { get; set; } = true;
        /// <summary>Name of the view template the view gets.</summary>
        public string ViewTemplateName { get; set; } = "";
        /// <summary>The template's id in the current document (SetAllViewTemplates).</summary>
        [System.Xml.Serialization.XmlIgnore]
        public ElementId ViewTemplateId { get; set; } = ElementId.InvalidElementId;
        /// <summary>How the section view is turned in its plane.</summary>
        public ViewSectionRotation Rotation { get; set; }
    }
}
