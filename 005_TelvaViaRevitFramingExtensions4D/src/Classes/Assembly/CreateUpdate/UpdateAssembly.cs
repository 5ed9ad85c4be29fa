using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.Managers.xx;
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.Assembly.CreateUpdate
{
    /// <summary>
    /// Steps that bring an assembly's drawings in line with its workshop drawing configuration.
    /// </summary>
    public static class UpdateAssembly
    {
        /// <summary>
        /// Makes sure the assembly has its sheet (when the configuration asks for one) and that the
        /// views chosen for it are placed on it; views already on the sheet stay where they are. The
        /// document's transaction must be open.
        /// </summary>
        public static void ApplySheetTemplateSmartAssemblies(AssemblyInstance assembly, List<View> views, DefaultWorkShopmanager conf,
            Func<AssemblyInstance, List<View>, List<View>> getViewsToCopyToSheet, bool isUpdate, bool updateByDc)
        {
            if (!conf.AssemblyViewsConfig.CreateSheet)
            {
                return;
            }
            Document doc = assembly.Document;
            ViewSheet sheet = views.OfType<ViewSheet>().FirstOrDefault();
            if (sheet == null)
            {
                sheet = AssemblyViewUtils.CreateSheet(doc, assembly.Id, ElementId.InvalidElementId);
                sheet.Name = assembly.Name;
                sheet.SheetNumber = assembly.Name;
                views.Add(sheet);
            }
            ISet<ElementId> placed = sheet.GetAllPlacedViews();
            foreach (View view in getViewsToCopyToSheet(assembly, views).Where(v => !placed.Contains(v.Id)))
            {
                Viewport.Create(doc, sheet.Id, view.Id, XYZ.Zero);
            }
        }

        /// <summary>Deletes the dimensions, tags and notes of the views an update redraws.</summary>
        public static void DeleteDimensionsAndTags(List<View> views, Document doc, AssemblyViewConfig config)
        {
            var redrawn = new HashSet<ElementId>(views.Where(v => !(v is ViewSheet) && (config.GetViewParameters(v)?.UpdateView ?? true)).Select(v => v.Id));
            var ids = new FilteredElementCollector(doc).WhereElementIsNotElementType().Where(e => redrawn.Contains(e.OwnerViewId) && (e is Dimension || e is IndependentTag || e is TextNote)).Select(e => e.Id).ToList();
            if (ids.Count > 0)
                doc.Delete(ids);
        }

        /// <summary>
        /// Views whose item is no longer to be made are deleted; the others take their item's view
        /// template.
        /// </summary>
        public static void ApplyViewSettingsAndDeleteNotNeeded(AssemblyInstance assembly, ref List<View> views, AssemblyViewConfig config)
        {
            for (int i = views.Count - 1; i >= 0; i--)
            {
                var view = views[i];
                var item = config.GetViewParameters(view);
                if (item == null || view is ViewSheet)
                    continue;
                if (!item.IsCreateViewOrCreateFreeView())
                {
                    assembly.Document.Delete(view.Id);
                    views.RemoveAt(i);
                    continue;
                }
                if (item.ViewTemplateId != ElementId.InvalidElementId)
                    view.ViewTemplateId = item.ViewTemplateId;
            }
        }

        /// <summary>Makes the configured views the assembly lacks, as its creation does ("assembly name - view name"); a view is known by its ending, as GetViewParameters knows it.</summary>
        public static void CreateMissingViews(AssemblyInstance assembly, ref List<View> views, AssemblyViewConfig config)
        {
            foreach (var item in config.AssemblyViewConfigItems.Where(i => i.CreateView))
            {
                string name = assembly.Name + " - " + item.ViewName;
                if (views.Any(v => config.GetViewParameters(v)?.ViewName == item.ViewName))
                    continue;
                var view = AssemblyViewUtils.CreateDetailSection(assembly.Document, assembly.Id, AssemblyViewTypeUtiltes.GetDetailViewOrientation(item.AssemblieViewType));
                view.Name = name;
                new AssemblyViewInfo { ViewType = item.AssemblieViewType }.Persist(view);
                if (item.ViewTemplateId != ElementId.InvalidElementId)
                    view.ViewTemplateId = item.ViewTemplateId;
                views.Add(view);
            }
        }

        /// <summary>
        /// The views take the values of the parameters their view template (the item's template)
        /// also has; a view without a template keeps its own.
        /// </summary>
        public static void CopyParametersFromTemplateViewsToCurrentViews(AssemblyInstance assembly, DefaultWorkShopmanager conf, bool isUpdate, bool updateByDc)
        {
            var doc = assembly.Document;
            foreach (var view in new FilteredElementCollector(doc).OfClass(typeof(View)).Cast<View>().Where(v => v.AssociatedAssemblyInstanceId == assembly.Id && !(v is ViewSheet)).ToList())
            {
                var item = conf.AssemblyViewsConfig.GetViewParameters(view);
                if (!(doc.GetElement(item?.ViewTemplateId ?? ElementId.InvalidElementId) is View template))
                    continue;
                foreach (Parameter from in template.Parameters)
                {
                    var to = view.LookupParameter(from.Definition.Name);
                    if (to == null || to.IsReadOnly)
                        continue;
                    if (from.StorageType == StorageType.Double) to.Set(from.AsDouble());
                    else if (from.StorageType == StorageType.Integer) to.Set(from.AsInteger());
                    else if (from.StorageType == StorageType.String) to.Set(from.AsString());
                }
            }
        }

        /// <summary>The schedule views of the assembly take their item's view template.</summary>
        public static void ApplyScheduleTemplate(AssemblyInstance assembly, List<View> views, AssemblyViewConfig config)
        {
            ApplyTemplate(views.OfType<ViewSchedule>().Where(v => v.ViewType == ViewType.Schedule), config);
        }

        /// <summary>The material take-off views of the assembly take their item's view template.</summary>
        public static void ApplyTakeOffTemplate(AssemblyInstance assembly, List<View> views, AssemblyViewConfig config)
        {
            ApplyTemplate(views.OfType<ViewSchedule>().Where(v => v.ViewType != ViewType.Schedule), config);
        }

        private static void ApplyTemplate(IEnumerable<View> views, AssemblyViewConfig config)
        {
            foreach (var view in views)
            {
                var item = config.GetViewParameters(view);
                if (item != null && item.ViewTemplateId != ElementId.InvalidElementId)
                    view.ViewTemplateId = item.ViewTemplateId;
            }
        }
    }
}
