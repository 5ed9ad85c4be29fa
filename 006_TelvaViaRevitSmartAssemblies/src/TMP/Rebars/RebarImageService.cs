/*
 * Generates images for rebar elements taken from assembly members, the current selection, the
 * whole project or the elements hosted by picked hosts. Most entry points keep only elements whose
 * exact runtime type is Rebar or RebarInSystem, while the host path keeps only Rebar. Every path
 * ends in one private loop that sends each element to the generator for its type. Both generators
 * are built once in the constructor, share a temporary folder and format lengths with the
 * document's units. When progress is requested, the loop is wrapped in a progress bar that is
 * hidden in a finally block even if a generator throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallenex.Mui;
using Ac.ProgressBar;
using TelvaVia.ElementExtentions;
using TelvaVia.ElementUtils;
using TelvaVia.ElementUtils.SelectionFilter;
using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop;
using TelvaVia.Revit.SmartAssemblies.TMP.Rebars.Options;
using TelvaVia.Revit.UnitUtilities;
using TelvaVia.Utilities;
using TelvaVia.WorkshopDrawings.Image;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using AssemblyInstance = Autodesk.Revit.DB.AssemblyInstance;
using ElementCategoryFilter = TelvaVia.ElementUtils.SelectionFilter.ElementCategoryFilter;

namespace TelvaVia.Revit.SmartAssemblies.TMP.Rebars
{
    public class RebarImageService
    {
        private readonly RebarImageGenerator _rebarImageGenerator;
        private readonly RebarInSystemImageGenerator _rebarInSystemImageGenerator;
        private readonly Document _doc;
        private readonly bool _showProgress;

        /// <summary>
        /// The filters compare w.GetType() against this list, so a subclass of either type would
        /// not match.
        /// </summary>
        private readonly List<Type> _rebarTypes = new List<Type>
            { typeof(Rebar), typeof(RebarInSystem) };

        /// <summary>
        /// The generators are created eagerly here, so the image options and temp folder are
        /// resolved once per service instance.
        /// </summary>
        public RebarImageService(Document doc, bool showProgress)
        {
            _showProgress = showProgress;
            _doc = doc;
            _rebarImageGenerator = GetRebarImageGenerator(doc);
            _rebarInSystemImageGenerator = GetRebarInSystemImageGenerator(doc);
        }

        public void GenerateImages(IEnumerable<Element>? assemblyMembers, AssemblyViewConfig? conf)
        {
            // A null config counts as not requesting images, because conf?.CreateRebarImages
            // yields null and null == true is false.
            if (assemblyMembers != null && conf?.CreateRebarImages == true)
            {
                GenerateImages(assemblyMembers
                    .Where(w => _rebarTypes.Contains(w.GetType()))
                    .Select(s => s as Rebar ?? (Element)(s as RebarInSystem) ?? s)
                    .ToList());
            }
        }

        public Result GenerateSelectedRebarImages()
        {
            // Uses the current selection or prompts with a filter limited to the rebar category.
            var rebars = SelectionUtils.GetSelectedElementsOrPrompt(new UIDocument(_doc), new ElementCategoryFilter(BuiltInCategory.OST_Rebar),
                    Localization.GetString("globalCaptionSelectRebar"))
                .Where(w => _rebarTypes.Contains(w.GetType()))
                .Select(s => s as Rebar ?? (Element)(s as RebarInSystem) ?? s)
                .ToList();
            return GenerateImages(rebars);
        }

        public Result GenerateRebarImagesForProject()
        {
            List<Element> rebars = new List<Element>();
            // Collects Rebar and RebarInSystem elements from the document by class and merges them
            // into one sequence.
            var rebarsInSystem = CollectorUtils.GetElementsByClass<Rebar>(_doc).ToList<Element>()
                .Union(CollectorUtils.GetElementsByClass<RebarInSystem>(_doc).ToList<Element>())
                .ToList()
                .Where(w => _rebarTypes.Contains(w.GetType()))
                .Select(S => S);

            rebars.AddRange(rebarsInSystem);
            return GenerateImages(rebars);
        }

        public Result GenerateRebarImagesForHost()
        {
            // Accepts elements that pass ElementFiler and are not in the rebar category, so the
            // user picks hosts rather than bars.
            var filter = new LogicalAndSelectionFilter(new ElementFiler(),
                new InverseSelectionFilter(new ElementCategoryFilter(BuiltInCategory.OST_Rebar)));

            // Each picked host expands to its hosted elements, and only Rebar passes, so
            // RebarInSystem under a host gets no image here.
            var rebars = SelectionUtils.GetSelectedElementsOrPrompt(new UIDocument(_doc), filter,
                    Localization.GetString("globalCaptionSelectRebarHost"))
                .SelectMany(GetHostedElements)
                .Where(x => x is Rebar);

            return GenerateImages(rebars.Cast<Rebar>());
        }


        /// <summary>
        /// An assembly expands to all its member elements; any other element is resolved through
        /// HostUtils with ElementInfoCS.GetHostElement as the host lookup.
        /// </summary>
        private static List<Element> GetHostedElements(Element h)
        {
            if (h is AssemblyInstance assemblyInstance)
                return AssemblyUtils.GetAllAssemblyElements(assemblyInstance);
            return HostUtils.GetHostedElements(h, ElementInfoCS.GetHostElement, false);
        }

        /// <summary>
        /// Enumeration is lazy, so for the host path the expansion of hosts runs inside the
        /// progress scope. The method returns Succeeded when the loop finishes; a generator
        /// exception propagates after the finally hides the progress.
        /// </summary>
        private Result GenerateImages(IEnumerable<Element> rebars)
        {
            try
            {
                StartProgress();
                foreach (Element o in rebars)
                {
                    if (o is Rebar rebar)
                        _rebarImageGenerator.Generate(o as Rebar);

                    if (o is RebarInSystem rebarInSystem)
                        _rebarInSystemImageGenerator.Generate(o as RebarInSystem);

                    // The progress advances once per element, including elements that matched
                    // neither type.
                    MoveProgress();
                }
            }
            finally
            {
                EndProgress();
            }

            return Result.Succeeded;
        }

        /// <summary>
        /// Show, ProgressNext and Hide all check the same flag, so calls to them stay paired.
        /// </summary>
        private void StartProgress()
        {
            if (_showProgress)
                Progress.Show(Localization.GetString("globalCaptionCreatingRebarImages"), true);
        }

        private void MoveProgress()
        {
            if (_showProgress)
                Progress.ProgressNext();
        }

        private void EndProgress()
        {
            if (_showProgress)
                Progress.Hide(true);
        }

        private static RebarImageGenerator GetRebarImageGenerator(Document doc)
        {
            // Lengths arrive in feet, the API's internal unit, and become display strings in the
            // document's units.
            return RebarImageGenerator.Create(lengthInFeet => MyUnit.ConvertLengthFromApiToVisibleStringValue(lengthInFeet, doc), doc, GetTempFolder(), new RebarImageOptionsProvider().Get());
        }

        private static RebarInSystemImageGenerator GetRebarInSystemImageGenerator(Document doc)
        {
            return RebarInSystemImageGenerator.Create(lengthInFeet => MyUnit.ConvertLengthFromApiToVisibleStringValue(lengthInFeet, doc), doc, GetTempFolder(), new RebarImageOptionsProvider().Get());
        }

        private static string GetTempFolder()
        {
            // Both generators receive this same Tmp folder under the tool's application-data
            // folder.
            return Utilities.AppDomainUtils.ApplicationData.GetFolderInApplicationDataAndToolFolder("Tmp", true);
        }
    }
}
