/*
 * Converts an existing Revit assembly in place instead of building a new one. Elements that are
 * not assemblies go to the base creator. An AssemblyInstance keeps its members, may get a new type
 * name and views, and is then handed to the after-created callback.
 */
using System;
using Autodesk.Revit.DB;
using TelvaVia.Revit.FramingDimensioning.Common.Providers.ParameterProviders;
using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop;
using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.Managers.xx;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.Assembly.Manager
{
    /// <summary>
    /// Turns an assembly made in Revit into a Smart Assembly: it keeps its members, takes the name
    /// given and gets the configured views.
    /// </summary>
    public class ExternalAssemblyToSmartAssemblyCreator : AssemblyCreator
    {
        public ExternalAssemblyToSmartAssemblyCreator(Document document, Action<DefaultWorkShopmanager, AssemblyInstance, Element> afterCreated, Func<string, bool> continueWhenNameExists,
            bool createViews, bool createSheet, string transactionName, DefaultWorkShopmanager configuration, ISmartDimensionsAvailableParameterFilters parametersProvider)
            : base(document, afterCreated, continueWhenNameExists, createViews, createSheet, transactionName, configuration, parametersProvider)
        {
        }

        public override bool CreateAssemblyFromElements(Element element, string name, XYZ orientation, out AssemblyInstance assembly)
        {
            assembly = element as AssemblyInstance;
            if (assembly == null)
            {
                return base.CreateAssemblyFromElements(element, name, orientation, out assembly);
            }
            // A transaction is opened only when the document is not already being modified, so
            // inside a caller's transaction the changes join that one.
            Transaction transaction = _document.IsModifiable ? null : new Transaction(_document, _transactionName);
            transaction?.Start();
            // A blank name keeps the assembly's existing type name.
            if (!string.IsNullOrWhiteSpace(name))
            {
                assembly.AssemblyTypeName = name;
            }
            if (_createViews)
            {
                CreateViews(assembly, assembly.Name);
            }
            transaction?.Commit();
            _afterCreated?.Invoke(_configuration, assembly, element);
            // A converted assembly returns false, while other elements return the base call's
            // result.
            return false;
        }
    }
}
