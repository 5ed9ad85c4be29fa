/*
 * Commands that create 3D grids and keep the trusses standing on them in line with each grid. The
 * insert commands build a grid family instance along two picked points or a picked line, at the
 * level found for its start height. Modify3DGrid works out the truss positions at the grid's
 * spacing and gives each truss on the grid its nearest free position. It then moves those trusses,
 * copies the grid's span and height onto them and deletes the ones left over; with auto it also
 * fills the empty positions. The other commands move a grid and its trusses to a roof's base, or
 * delete or select the trusses that TrussesOnGrid finds on the axis. Each command reports through
 * message or Fail, and model changes happen inside InTransaction.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI.Selection;
using Tallenex.Mui;
using Tallenex.Revit.Truss;
using Tallenex.Revit.Truss.TrussGridUtils;
using TelvaVia.Utilities;

namespace TelvaVia.Revit.TrussRT
{
    public partial class Core
    {
        /// <summary>Inserts a 3D grid between two picked points.</summary>
        void Insert3DGrid()
        {
            XYZ start = uiDoc.Selection.PickPoint("Pick the start of the 3D grid");
            XYZ end = uiDoc.Selection.PickPoint("Pick the end of the 3D grid");
            // Points closer than the 0.01 tolerance are rejected before Line.CreateBound is
            // reached.
            if (start.DistanceTo(end) <= GridGeometry.Tolerance)
            {
                Fail("The two points of the 3D grid coincide.");
                return;
            }
            CreateGrid(Line.CreateBound(start, end), false);
        }

        /// <summary>Inserts a 3D grid, or a valley grid, along a picked line.</summary>
        void Insert3DGridByLine(bool valley)
        {
            CreateGrid(PickLine(valley ? "Select the valley line" : "Select the line of the 3D grid"), valley);
        }

        private void CreateGrid(Line line, bool valley)
        {
            // The first loaded type whose family name matches the grid prefix is used; with
            // several matching families, the collector's order decides.
            var symbol = new FilteredElementCollector(doc).OfClass(typeof(FamilySymbol)).Cast<FamilySymbol>()
                .FirstOrDefault(s => s.Family != null && StringUtils.CompareByLeft(s.Family.Name, FAMILY_GRID_LEFTPART));
            if (symbol == null)
            {
                Fail("No 3D grid type is loaded (a family whose name starts with " + FAMILY_GRID_LEFTPART + ").");
                return;
            }
            FamilyInstance grid = null;
            InTransaction(valley ? "Insert valley grid" : "Insert 3D grid", () =>
            {
                // A type must be active before instances of it are created; activating changes the
                // document, so it happens inside the transaction.
                if (!symbol.IsActive)
                    symbol.Activate();
                // LevelAt picks the highest level at or below the start point, or the lowest level
                // when the start lies below all of them.
                grid = doc.Create.NewFamilyInstance(line, symbol, LevelAt(line.GetEndPoint(0).Z), StructuralType.NonStructural);
                // The flag is written only when the family has a "Valley" parameter; otherwise it
                // is ignored.
                grid.LookupParameter("Valley")?.Set(valley ? 1 : 0);
            });
            // grid is assigned inside the lambda, so selecting it relies on InTransaction having
            // run that lambda.
            uiDoc.Selection.SetElementIds(new List<ElementId> { grid.Id });
            // Invariant culture keeps a decimal point in the length, so a 12.34567 line reads
            // "12.346 long."
            message = string.Format(CultureInfo.InvariantCulture, "{0} {1} inserted, {2:0.###} long.", valley ? "Valley grid" : "3D grid", grid.Id, line.Length);
        }

        /// <summary>
        /// Fits the grid's trusses to the grid: each moves to its nearest free position at the grid's spacing and
        /// takes its span and height; trusses left without a position, or beyond the grid's end, are deleted.
        /// With auto, every free position gets a truss of the type trussmode names (or of the grid's truss type).
        /// </summary>
        void Modify3DGrid(FamilyInstance oldgrid, bool auto, string trussmode)
        {
            if (oldgrid == null || GridGeometry.GetGridLine(oldgrid) == null)
            {
                Fail(NO_GRID);
                return;
            }
            var line = GridGeometry.GetGridLine(oldgrid);
            // Spacing falls back to 2.0 when the grid's value is missing or not positive. With
            // spacing 2 and plan length 5 the positions are 0, 2 and 4; with length 6 they also
            // include 6. A spacing at or below 0.01 gives no positions, so every truss on the grid
            // is then deleted.
            var positions = GridGeometry.GetPositions(line, Spacing(oldgrid));
            var trusses = TrussesOnGrid(oldgrid);
            var symbol = TrussType(oldgrid, trussmode);
            // Only auto places new trusses, so a missing type stops only that mode.
            if (auto && symbol == null)
            {
                Fail(NO_TRUSS_TYPE);
                return;
            }
            // Each truss takes its nearest free place, the nearest pairs first; trusses on the axis beyond the
            // grid's end that stand on no other grid are the grid's too, and are left without a place.
            var beyond = AllTrusses().Where(t => TrussGeometry.GetOrigin(t) != null && !trusses.Any(x => x.Id == t.Id)
                && GridGeometry.ParameterOnGrid(line, TrussGeometry.GetOrigin(t)) > GridGeometry.PlanLength(line)
                && Math.Abs((TrussGeometry.GetOrigin(t) - line.GetEndPoint(0)).DotProduct(GridGeometry.SpanDirection(line))) <= GridGeometry.Tolerance
                && GridOfTruss(t) == null).ToList();
            var place = new Dictionary<FamilyInstance, double>();
            // Pairs are taken by increasing distance, and each truss and each position is used
            // once. With positions 0 and 2 and trusses at 0.3 and 0.5, the truss at 0.3 takes 0 (d
            // 0.3). The truss at 0.5 then finds 0 taken and takes 2 (d 1.5).
            foreach (var pair in trusses.SelectMany(t => positions.Select(p => new { t, p, d = Math.Abs(p - GridGeometry.ParameterOnGrid(line, TrussGeometry.GetOrigin(t))) })).OrderBy(x => x.d))
            {
                if (!place.ContainsKey(pair.t) && !place.ContainsValue(pair.p))
                    place[pair.t] = pair.p;
            }
            int moved = 0, added = 0, deleted = 0;
            MuiProgress.Status("Updating trusses...");
            InTransaction(auto ? "Generate trusses" : "Modify 3D grid", () =>
            {
                // Trusses beyond the end never get a place, so each of them is deleted here.
                foreach (var truss in trusses.Concat(beyond))
                {
                    if (!place.ContainsKey(truss))
                    {
                        doc.Delete(truss.Id);
                        deleted++;
                        continue;
                    }
                    // PointAt lies at the axis' start height, so the shift also brings the truss
                    // to that height.
                    XYZ shift = GridGeometry.PointAt(line, place[truss]) - TrussGeometry.GetOrigin(truss);
                    if (!shift.IsZeroLength())
                    {
                        ElementTransformUtils.MoveElement(doc, truss.Id, shift);
                        moved++;
                    }
                    // Span and height are copied even to trusses that did not move.
                    FitTrussToGrid(truss, oldgrid);
                }
                if (auto)
                {
                    // New trusses go only to positions no existing truss took.
                    foreach (var p in positions.Where(p => !place.ContainsValue(p)))
                    {
                        PlaceTruss(symbol, GridGeometry.PointAt(line, p), oldgrid);
                        added++;
                    }
                }
            });
            message = string.Format("{0} trusses moved, {1} added, {2} deleted on grid {3}.", moved, added, deleted, oldgrid.Id);
        }

        /// <summary>Lowers or raises the selected grid, with its trusses, to the base of a picked roof and gives it the roof's height.</summary>
        void Attach3DGridToRoof()
        {
            var grid = GetSelectedGrid();
            if (grid == null || GridGeometry.GetGridLine(grid) == null)
            {
                Fail(NO_GRID);
                return;
            }
            var roof = doc.GetElement(uiDoc.Selection.PickObject(ObjectType.Element,
                new PickFilter(e => e.Category?.Id.IntegerValue == (int)BuiltInCategory.OST_Roofs), "Select the roof"));
            var box = roof.get_BoundingBox(null);
            if (box == null)
            {
                Fail("The roof has no extent.");
                return;
            }
            // For a roof spanning heights 10 to 14 and a grid starting at 8, dz is 2 and the
            // grid's height becomes 4.
            double dz = box.Min.Z - GridGeometry.GetGridLine(grid).GetEndPoint(0).Z;
            var trusses = TrussesOnGrid(grid);
            InTransaction("Attach 3D grid to roof", () =>
            {
                // Trusses move with the grid so they stay on its axis. The list was read before
                // the move, and TrussesOnGrid measures in plan only, so moving vertically does not
                // change which trusses belong to the grid.
                if (Math.Abs(dz) > 1e-9)
                    ElementTransformUtils.MoveElements(doc, trusses.Select(t => t.Id).Concat(new[] { grid.Id }).ToList(), new XYZ(0, 0, dz));
                // The height is written only when the grid has the parameter; FitTrussToGrid then
                // copies it to each truss.
                grid.LookupParameter(TrussGeometry.HEIGHT)?.Set(box.Max.Z - box.Min.Z);
                trusses.ForEach(t => FitTrussToGrid(t, grid));
            });
            message = string.Format(CultureInfo.InvariantCulture, "Grid {0} attached to roof {1}: base {2:0.###}, height {3:0.###}.", grid.Id, roof.Id, box.Min.Z, box.Max.Z - box.Min.Z);
        }

        void DeleteTrussesByGrid()
        {
            var grid = GetSelectedGrid();
            if (grid == null)
            {
                Fail(NO_GRID);
                return;
            }
            // A grid not placed along a line has no trusses here, so nothing is deleted and the
            // message reports 0.
            var trusses = TrussesOnGrid(grid);
            InTransaction("Delete trusses by grid", () => doc.Delete(trusses.Select(t => t.Id).ToList()));
            message = trusses.Count + " trusses deleted.";
        }

        void SelectTrussesByGrid()
        {
            var grid = GetSelectedGrid();
            if (grid == null)
            {
                Fail(NO_GRID);
                return;
            }
            var ids = TrussesOnGrid(grid).Select(t => t.Id).ToList();
            // The current selection is replaced, and becomes empty when the grid has no trusses.
            uiDoc.Selection.SetElementIds(ids);
            message = ids.Count + " trusses selected.";
        }
    }
}
