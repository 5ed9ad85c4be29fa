using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using TelvaVia.Revit.Extentions.Utilities;
using Tallenex.Mui;
using Tallenex.Revit.Truss;
using Tallenex.Revit.Truss.TrussGridUtils;
using TelvaVia.Linq;
using TelvaVia.Utilities.AppDomainUtils;

namespace TelvaVia.Revit.TrussRT
{
    public partial class Core
    {
        /// <summary>Cubic feet (the model's unit) to cubic metres.</summary>
        private const double CUBIC_FEET_TO_CUBIC_METERS = 0.028316846592;

        /// <summary>
        /// Inserts a truss on the selected grid at the picked point's place along it; with copy, also at every
        /// spacing after it up to the grid's end. Places that hold a truss already (the truss nearest to them) are skipped.
        /// </summary>
        void InsertTruss(bool withCopy)
        {
            var grid = GetSelectedGrid();
            if (grid == null || GridGeometry.GetGridLine(grid) == null)
            {
                Fail(NO_GRID);
                return;
            }
            var symbol = TrussType(grid, "");
            if (symbol == null)
            {
                Fail(NO_TRUSS_TYPE);
                return;
            }
            var line = GridGeometry.GetGridLine(grid);
            XYZ picked = uiDoc.Selection.PickPoint("Pick the place of the truss on the 3D grid");
            double first = Math.Max(0, Math.Min(GridGeometry.PlanLength(line), GridGeometry.ParameterOnGrid(line, picked)));
            var taken = TrussesOnGrid(grid).Select(t => GridGeometry.ParameterOnGrid(line, TrussGeometry.GetOrigin(t))).ToList();
            var placed = new List<ElementId>();
            InTransaction(withCopy ? "Insert truss with copy" : "Insert truss", () =>
            {
                for (double t = first; t <= GridGeometry.PlanLength(line) + GridGeometry.Tolerance; t += Spacing(grid))
                {
                    // A place is taken when a truss stands nearer to it than to the places a spacing before and after it.
                    if (!taken.Any(x => Math.Abs(x - t) < Spacing(grid) / 2))
                        placed.Add(PlaceTruss(symbol, GridGeometry.PointAt(line, t), grid).Id);
                    if (!withCopy)
                        break;
                }
            });
            uiDoc.Selection.SetElementIds(placed);
            message = placed.Count + " trusses inserted on grid " + grid.Id + ".";
        }

        /// <summary>Copies a truss to the picked point: onto its grid's axis when it stands on a grid.</summary>
        void CopyTruss()
        {
            var truss = PickTruss();
            XYZ picked = uiDoc.Selection.PickPoint("Pick the place of the copy");
            XYZ origin = TrussGeometry.GetOrigin(truss);
            var grid = GridOfTruss(truss);
            XYZ target = new XYZ(picked.X, picked.Y, origin.Z);
            if (grid != null)
            {
                var line = GridGeometry.GetGridLine(grid);
                target = GridGeometry.PointAt(line, Math.Max(0, Math.Min(GridGeometry.PlanLength(line), GridGeometry.ParameterOnGrid(line, picked))));
            }
            ElementId copy = null;
            InTransaction("Copy truss", () => copy = ElementTransformUtils.CopyElement(doc, truss.Id, target - origin).First());
            uiDoc.Selection.SetElementIds(new List<ElementId> { copy });
            message = "Truss " + truss.Id + " copied as " + copy + ".";
        }

        /// <summary>Copies a truss to the free places of its grid, nearest first, at most count of them.</summary>
        void AutoCopyTruss(int count)
        {
            var truss = PickTruss();
            var grid = GridOfTruss(truss);
            if (grid == null)
            {
                Fail("Truss " + truss.Id + " stands on no 3D grid.");
                return;
            }
            var line = GridGeometry.GetGridLine(grid);
            XYZ origin = TrussGeometry.GetOrigin(truss);
            double at = GridGeometry.ParameterOnGrid(line, origin);
            var taken = TrussesOnGrid(grid).Select(t => GridGeometry.ParameterOnGrid(line, TrussGeometry.GetOrigin(t))).ToList();
            var positions = GridGeometry.GetPositions(line, Spacing(grid));
            // A place is taken when a truss stands nearer to it than to any other place.
            var free = positions.Where(t => !taken.Any(x => positions.All(q => q == t || Math.Abs(x - t) < Math.Abs(x - q))))
                .OrderBy(t => Math.Abs(t - at)).Take(count);
            var copies = new List<ElementId>();
            InTransaction("Copy truss along grid", () =>
                free.ForEach(t => copies.AddRange(ElementTransformUtils.CopyElement(doc, truss.Id, GridGeometry.PointAt(line, t) - origin))));
            message = copies.Count + " copies of truss " + truss.Id + " placed on grid " + grid.Id + ".";
        }

        /// <summary>Fits a truss to its grid's current span and height.</summary>
        void ModifyTruss()
        {
            var truss = PickTruss();
            var grid = GridOfTruss(truss);
            if (grid == null)
            {
                Fail("Truss " + truss.Id + " stands on no 3D grid.");
                return;
            }
            bool changed = false;
            InTransaction("Modify truss", () => changed = FitTrussToGrid(truss, grid));
            message = changed ? "Truss " + truss.Id + " fitted to grid " + grid.Id + "." : "Truss " + truss.Id + " fits grid " + grid.Id + " already.";
        }

        /// <summary>Selects the trusses of the picked truss's type, or of its group (its mark).</summary>
        void SelectTrussesByTruss(bool byGroup)
        {
            var truss = PickTruss();
            string mark = truss.get_Parameter(BuiltInParameter.ALL_MODEL_MARK)?.AsString();
            if (byGroup && string.IsNullOrEmpty(mark))
            {
                Fail("Truss " + truss.Id + " has no group mark; sort the trusses first.");
                return;
            }
            var ids = AllTrusses().Where(t => byGroup
                    ? t.get_Parameter(BuiltInParameter.ALL_MODEL_MARK)?.AsString() == mark
                    : t.GetTypeId() == truss.GetTypeId())
                .Select(t => t.Id).ToList();
            uiDoc.Selection.SetElementIds(ids);
            message = ids.Count + " trusses selected.";
        }

        /// <summary>
        /// Renumbers the selected trusses (all when none is selected): in order of place, trusses alike in
        /// type and span share a group mark T1, T2, ...
        /// </summary>
        void SortTrusses()
        {
            var trusses = SelectedTrussesOrAll().Where(t => TrussGeometry.GetOrigin(t) != null).ToList();
            if (trusses.Count == 0)
            {
                Fail("There are no trusses to sort.");
                return;
            }
            var ordered = trusses.OrderBy(t => Math.Round(TrussGeometry.GetOrigin(t).X, 6))
                .ThenBy(t => Math.Round(TrussGeometry.GetOrigin(t).Y, 6)).ThenBy(t => Math.Round(TrussGeometry.GetOrigin(t).Z, 6)).ToList();
            var groups = new List<string>();
            InTransaction("Sort trusses", () =>
            {
                foreach (var t in ordered)
                {
                    string key = t.GetTypeId() + "|" + Math.Round(TrussGeometry.GetSpan(t), 6).ToString(CultureInfo.InvariantCulture);
                    if (!groups.Contains(key))
                        groups.Add(key);
                    t.get_Parameter(BuiltInParameter.ALL_MODEL_MARK)?.Set("T" + (groups.IndexOf(key) + 1));
                }
            });
            message = trusses.Count + " trusses sorted into " + groups.Count + " groups.";
        }

        /// <summary>
        /// Cuts the selected trusses (or a picked one) at a picked line: the end beyond the line is trimmed,
        /// which for the start end moves the truss up to the line.
        /// </summary>
        void CutTrussEnds()
        {
            var trusses = SelectedTrussesOrPicked();
            var cut = PickLine("Select the line to cut the truss ends at");
            int count = 0;
            InTransaction("Cut truss ends", () =>
            {
                foreach (var truss in trusses)
                {
                    double span = TrussGeometry.GetSpan(truss);
                    double? at = TrussGeometry.AxisCrossing(truss, cut);
                    if (at == null || at <= GridGeometry.Tolerance || at >= span - GridGeometry.Tolerance)
                        continue;
                    if (at.Value >= span / 2)
                    {
                        truss.LookupParameter(TrussGeometry.SPAN).Set(at.Value);
                    }
                    else
                    {
                        ElementTransformUtils.MoveElement(doc, truss.Id, truss.HandOrientation * at.Value);
                        truss.LookupParameter(TrussGeometry.SPAN).Set(span - at.Value);
                    }
                    count++;
                }
            });
            if (count == 0)
                Fail("The line cuts no truss.");
            else
                message = count + " trusses cut.";
        }

        private List<FamilyInstance> SelectedTrussesOrPicked()
        {
            var selected = TelvaVia.ElementUtils.SelectionUtils.GetSelectionElements(uiDoc).Where(IsTruss).Cast<FamilyInstance>().ToList();
            return selected.Count > 0 ? selected : new List<FamilyInstance> { PickTruss() };
        }

        /// <summary>Sums the volume of the trusses' members (of the truss itself when it has none) and shows it.</summary>
        void CalculateTrussVolume()
        {
            var trusses = SelectedTrussesOrAll();
            if (trusses.Count == 0)
            {
                Fail("There are no trusses.");
                return;
            }
            MuiProgress.Status("Calculating volume...");
            double volume = 0;
            foreach (var truss in trusses)
            {
                var members = truss.GetSubComponentIds().Select(doc.GetElement).Where(e => e != null).ToList();
                if (members.Count == 0)
                    members.Add(truss);
                volume += members.Sum(m => m.get_Parameter(BuiltInParameter.HOST_VOLUME_COMPUTED)?.AsDouble() ?? 0);
            }
            message = string.Format(CultureInfo.InvariantCulture, "{0} trusses, volume {1:0.000} m³.", trusses.Count, volume * CUBIC_FEET_TO_CUBIC_METERS);
            TaskDialog.Show("Truss volume", message);
        }

        /// <summary>
        /// Loads the truss families of the library's Trusses folder (the installed component's library, else the
        /// model's folder) that are not loaded yet.
        /// </summary>
        void LoadTrussTypes()
        {
            string library = LibraryUtilities.GetInstalledLibraryLocation(CurrentComponent.InstalledComponent?.LibraryLocation);
            if (string.IsNullOrEmpty(library))
                library = string.IsNullOrEmpty(doc.PathName) ? Environment.CurrentDirectory : Path.GetDirectoryName(Path.GetFullPath(doc.PathName));
            string folder = Path.Combine(library, "Trusses");
            if (!Directory.Exists(folder))
            {
                Fail("There is no truss library at " + folder + ".");
                return;
            }
            var loaded = new List<string>();
            InTransaction("Load truss types", () =>
            {
                foreach (var file in Directory.GetFiles(folder, FAMILY_TRUSS_LEFTPART + "*.rfa").OrderBy(f => f))
                {
                    if (doc.LoadFamily(file, out Family family))
                        loaded.Add(family.Name);
                }
            });
            message = loaded.Count > 0 ? "Loaded: " + string.Join(", ", loaded) + "." : "All truss types are loaded already.";
        }
    }
}
