using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using TelvaVia.ElementUtils;
using TelvaVia.Revit.FramingDimensioning.Common.Providers.ParameterProviders;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.Managers.xx
{
    /// <summary>
    /// Makes a Smart Assembly of an element by a workshop drawing configuration: the assembly of the
    /// element (and the openings it hosts, when the configuration says so), named by the name given,
    /// facing the element's way, with the configured views and a sheet numbered after it.
    /// </summary>
    public class AssemblyCreator
    {
        protected readonly Document _document;
        protected readonly Action<DefaultWorkShopmanager, AssemblyInstance, Element> _afterCreated;
        protected readonly Func<string, bool> _continueWhenNameExists;
        protected readonly bool _createViews;
        protected readonly bool _createSheet;
        protected readonly string _transactionName;
        protected readonly DefaultWorkShopmanager _configuration;
        protected readonly ISmartDimensionsAvailableParameterFilters _parametersProvider;

        public AssemblyCreator(Document document, Action<DefaultWorkShopmanager, AssemblyInstance, Element> afterCreated, Func<string, bool> continueWhenNameExists,
            bool createViews, bool createSheet, string transactionName, DefaultWorkShopmanager configuration, ISmartDimensionsAvailableParameterFilters parametersProvider)
        {
            _document = document;
            _afterCreated = afterCreated;
            _continueWhenNameExists = continueWhenNameExists;
            _createViews = createViews;
            _createSheet = createSheet;
            _transactionName = transactionName;
            _configuration = configuration;
            _parametersProvider = parametersProvider;
        }

        /// <summary>Assembly transactions dismiss Revit's warnings about assemblies instead of showing them.</summary>
        public static void SetAssemblyTransactionPreprocessor(ref Transaction transaction)
        {
            transaction.SetFailureHandlingOptions(transaction.GetFailureHandlingOptions().SetClearAfterRollback(true).SetDelayedMiniWarnings(false));
        }

        public static void SetAssemblyDisassembleTransactionPreprocessor(ref Transaction transaction)
        {
            transaction.SetFailureHandlingOptions(transaction.GetFailureHandlingOptions().SetClearAfterRollback(true));
        }

        /// <summary>
        /// Makes the assembly; assembly is null when nothing was made. Returns true when creating must
        /// stop: the name is taken and the user chose not to go on.
        /// </summary>
        public virtual bool CreateAssemblyFromElements(Element element, string name, XYZ orientation, out AssemblyInstance assembly)
        {
            assembly = null;
            if (new FilteredElementCollector(_document).OfClass(typeof(AssemblyInstance)).Cast<AssemblyInstance>().Any(a => a.Name == name))
            {
                return !_continueWhenNameExists(name);
            }
            Transaction transaction = _document.IsModifiable ? null : new Transaction(_document, _transactionName);
            if (transaction != null)
            {
                SetAssemblyTransactionPreprocessor(ref transaction);
                transaction.Start();
            }
            var memberIds = new List<ElementId> { element.Id };
            if (_configuration.AssemblyViewsConfig.IncludeOpeningsToAssembly)
            {
                memberIds.AddRange(element.GetDependentElements(null).Where(id => _document.GetElement(id).AssemblyInstanceId == ElementId.InvalidElementId));
            }
            assembly = AssemblyInstance.Create(_document, memberIds, element.Category.Id);
            assembly.AssemblyTypeName = name;
            assembly.SetTransform(Orientation(assembly.GetTransform().Origin, orientation));
            if (_createViews)
            {
                CreateViews(assembly, name);
            }
            _afterCreated?.Invoke(_configuration, assembly, element);
            transaction?.Commit();
            return false;
        }

        private static Transform Orientation(XYZ origin, XYZ facing)
        {
            Transform t = Transform.Identity;
            t.Origin = origin;
            XYZ y = facing.Normalize();
            t.BasisY = y;
            t.BasisZ = XYZ.BasisZ;
            t.BasisX = y.CrossProduct(XYZ.BasisZ).Normalize();
            return t;
        }

        /// <summary>The configured views of the assembly, placed on a sheet numbered after it.</summary>
        protected void CreateViews(AssemblyInstance assembly, string name)
        {
            var views = new List<View>();
            foreach (AssemblyViewConfigItem item in _configuration.AssemblyViewsConfig.AssemblyViewConfigItems.Where(i => i.IsCreateViewOrCreateFreeView()))
            {
                var view = item.CreateView
                    ? AssemblyViewUtils.CreateDetailSection(_document, assembly.Id, AssemblyViewTypeUtiltes.GetDetailViewOrientation(item.AssemblieViewType))
                    : ViewSection.CreateSection(_document, SectionViewFamilyTypeId(_document), assembly.get_BoundingBox(null));
                view.Name = name + " - " + item.ViewName;
                new AssemblyViewInfo { ViewType = item.AssemblieViewType }.Persist(view);
                if (item.CreateView)
                {
                    views.Add(view);
                }
            }
            if (!_createSheet || !_configuration.AssemblyViewsConfig.CreateSheet)
            {
                return;
            }
            var sheet = AssemblyViewUtils.CreateSheet(_document, assembly.Id, ElementId.InvalidElementId);
            sheet.Name = name;
            sheet.SheetNumber = SheetNumber(name);
            foreach (View view in views)
            {
                Viewport.Create(_document, sheet.Id, view.Id, XYZ.Zero);
            }
        }

        private string SheetNumber(string name)
        {
            var taken = new HashSet<string>(new FilteredElementCollector(_document).OfClass(typeof(ViewSheet)).Cast<ViewSheet>().Select(s => s.SheetNumber));
            if (!taken.Contains(name) || !GLOBAL_SETTINGS.USE_SHEET_NUMBER_POSTFIX)
            {
                return name;
            }
            int i = 1;
            while (taken.Contains(name + "-" + i))
            {
                i++;
            }
            return name + "-" + i;
        }

        /// <summary>Parameter group of a view that holds its extents (crop and far clip), copied from the configuration's template views.</summary>
        public static readonly string[] ExtentsParameters = { "Crop View", "Crop Region Visible", "Far Clip Offset" };

        /// <summary>The document's section view type (for views not tied to an assembly); invalid when it has none.</summary>
        public static ElementId SectionViewFamilyTypeId(Document doc)
        {
            return new FilteredElementCollector(doc).OfClass(typeof(ViewFamilyType)).Cast<ViewFamilyType>()
                .FirstOrDefault(t => t.ViewFamily == ViewFamily.Section)?.Id ?? ElementId.InvalidElementId;
        }

        /// <summary>No assembly is made (or updated) of nothing: true when there are no members.</summary>
        public static bool IsAssemblyCreationionDisabled(List<Element> members)
        {
            return members == null || members.Count == 0;
        }

        /// <summary>
        /// Copies the extents parameters of the configuration's template view (the view of the
        /// document named as the view's configuration item, when there is one) to each view.
        /// </summary>
        public static void CopyExtentsParameterGroupFromTemplate(List<View> views, DefaultWorkShopmanager conf, Document doc)
        {
            foreach (var view in views)
            {
                var item = conf.AssemblyViewsConfig.GetViewParameters(view);
                var template = item == null ? null : new FilteredElementCollector(doc).OfClass(typeof(View)).Cast<View>().FirstOrDefault(v => v.IsTemplate && v.Name == item.ViewTemplateName);
                if (template == null)
                    continue;
                foreach (var name in ExtentsParameters)
                {
                    var from = template.LookupParameter(name);
                    var to = view.LookupParameter(name);
                    if (from == null || to == null || to.IsReadOnly)
                        continue;
                    if (from.StorageType == StorageType.Double) to.Set(from.AsDouble());
                    else if (from.StorageType == StorageType.Integer) to.Set(from.AsInteger());
                    else to.Set(from.AsString());
                }
            }
        }
    }
}
