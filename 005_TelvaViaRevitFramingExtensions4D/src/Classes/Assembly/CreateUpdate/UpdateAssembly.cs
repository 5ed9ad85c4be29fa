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
    public static partial class UpdateAssembly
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
    }
}
