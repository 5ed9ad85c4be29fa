/*
 * Finishes off a newly created assembly. It stamps creation data onto the assembly and its source
 * element, then closes assembly views left open by the creation. AfterAssemblyCreated runs both
 * steps with one Transaction, passed so that SetAssemblyTransactionPreprocessor can act on it
 * before each Start. Each step that runs starts and commits that transaction itself.
 */
using TelvaVia.CollectionExtensions;
using TelvaVia.ElementUtils;
using TelvaVia.Revit.FramingExtensions4D.Classes.ExtensionsMetods;
using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop;
using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.ExtendedData;
using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.Managers.xx;
using TelvaVia.Revit.FramingExtensions4D.Forms.AssemblyErrorReport;
using TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig;
using TelvaVia.Revit.SmartAssemblies.TMP;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TelvaVia.Revit.SmartAssemblies.Core
{
    public static class AssemblyHellper
    {
        /// <summary>
        /// Does nothing for a null assembly. Persisting runs before closing, and both reuse one
        /// Transaction named with the localized cCreateAssembly string.
        /// </summary>
        public static void AfterAssemblyCreated(DefaultWorkShopmanager conf, Document document, AssemblyInstance createdAssembly, Element el)
        {
            if (createdAssembly != null)
            {
                AssemblyErrorLoger.Log(ReportItemType.OutOff4DCapabilities);

                Transaction tr = new Transaction(document, Mui.Localization.GetString("cCreateAssembly"));

                PersistCreatedAssemblieInfo(conf, createdAssembly, el, ref tr);
                CloseOpenedAssemblyViews(document, createdAssembly, tr);
            }
        }

        /// <summary>
        /// Runs only when CLOSE_ASSEMBLY_VIEWS is set. previousActiveView defaults to the current
        /// active view; when a different view is passed in, it is made active again first.
        /// </summary>
        public static void CloseOpenedAssemblyViews(Document document, AssemblyInstance createdAssembly, Transaction tr, View previousActiveView = null)
        {
            try
            {
                if (GLOBAL_DIMENSION_SETTINGS.CLOSE_ASSEMBLY_VIEWS)
                {
                    var uiDoc = new UIDocument(document);
                    if (previousActiveView == null)
                        previousActiveView = uiDoc.ActiveView;
                    if (uiDoc.ActiveView.Id != previousActiveView?.Id)
                    {
                        uiDoc.ActiveView = previousActiveView;
                        uiDoc.RefreshActiveView();
                    }

                    AssemblyCreator.SetAssemblyTransactionPreprocessor(ref tr);
                    tr.Start();

                    // The view left active is excluded, so it stays open. The query is lazy and is
                    // evaluated again for each open view tested against it.
                    var assemblyViewIds = createdAssembly.GetAllAssemblyViews().Select(x => x.Id).Where(x => x != previousActiveView.Id);

                    uiDoc.GetOpenUIViews()
                        .Where(x => assemblyViewIds.Contains(x.ViewId))
                        .ForEachExt(viewer => { viewer.Close(); });

                    tr.Commit();
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// One timestamp goes into the shared parameters of both the assembly and the element and
        /// into the persisted AssemblyInfo, so all three match. The commit sits in finally and runs
        /// even when persisting throws.
        /// </summary>
        public static void PersistCreatedAssemblieInfo(DefaultWorkShopmanager conf, AssemblyInstance createdAssembly, Element el, ref Transaction tr)
        {
            AssemblyCreator.SetAssemblyTransactionPreprocessor(ref tr);
            tr.Start();
            try
            {
                DateTime date = DateTime.Now;
                AssemblyDimensionManager.SetSharedParameterValues(new List<Element> { createdAssembly, el }, conf, date);

                AssemblyInfo info = new AssemblyInfo(date, "-1", conf);
                info.Persist(createdAssembly);

                // The full configuration is built from every cached dimensioning config and stored
                // as the original only when the configuration asks for it.
                if (conf.AssemblyViewsConfig.PersistConfigurationAssemblyWasCreatedWith)
                {
                    List<SmartAssembliesSettingsVM> allConfigs = SmartAssembliesCache.GetAllDimensioningConfigsFull(createdAssembly.Document);

                    AssemblyInfo.PersistAsOriginal(createdAssembly, new AssemblyViewInstanceConfigFactory().Create(conf, allConfigs));
                }
            }
            catch (Exception ex)
            {
            }
            finally
            {
                tr.Commit();
            }
        }
    }
}
