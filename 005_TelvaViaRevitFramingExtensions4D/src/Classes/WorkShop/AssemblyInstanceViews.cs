/*
 * Sorts an assembly's views into role lists, using the assembly view type that each section view
 * reports. Each role list gathers the sections whose type is one of a fixed set of types, so
 * several different types land in the same role. Only ViewSection instances are sorted; other
 * views appear only in AllViews. All lists are built once, in the constructor.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop
{
    /// <summary>An assembly's views sorted by their role in the assembly (GetViewType).</summary>
    public class AssemblyInstanceViews
    {
        public AssemblyInstanceViews(List<View> views)
        {
            // A null input gives empty lists instead of throwing. AllViews is the caller's list
            // itself, not a copy, while the role lists are snapshots taken here.
            AllViews = views ?? new List<View>();
            // Plans, sheets and other non-section views are dropped at this step.
            var sections = AllViews.OfType<ViewSection>().ToList();
            // Five types count as front; for example, a section reporting LongLevation lands in
            // ElevationFront.
            ElevationFront = Of(sections, RevitAssemblyViewType.ElevationFront, RevitAssemblyViewType.FrontElevation, RevitAssemblyViewType.ElevationRightedFront,
                RevitAssemblyViewType.FrontOrRight, RevitAssemblyViewType.LongLevation);
            ElevationBack = Of(sections, RevitAssemblyViewType.ElevationBack);
            ElevationTop = Of(sections, RevitAssemblyViewType.Top, RevitAssemblyViewType.TopElevation, RevitAssemblyViewType.TopView, RevitAssemblyViewType.LongLevationTop);
            ElevationBottom = Of(sections, RevitAssemblyViewType.Bottom, RevitAssemblyViewType.ElevationOrthoBottomPlan);
            ViewSectionLeft = Of(sections, RevitAssemblyViewType.ElevationLeft, RevitAssemblyViewType.ElevationLeftSide, RevitAssemblyViewType.SideElevation,
                RevitAssemblyViewType.SideOrLeft, RevitAssemblyViewType.Transvers, RevitAssemblyViewType.LongLevationTransvers);
            ViewSectionRight = Of(sections, RevitAssemblyViewType.ElevationRightedRight, RevitAssemblyViewType.ElevationRightSide, RevitAssemblyViewType.TransversTop);
            ElevationPlan = Of(sections, RevitAssemblyViewType.PlanUp, RevitAssemblyViewType.PlanRightedDown);
            // Detail sections A and B are chosen by the utility predicates rather than by a fixed
            // type list.
            ViewSectionA = sections.Where(v => AssemblyViewTypeUtiltes.IsDetailSectionA(v.GetViewType())).ToList();
            ViewSectionB = sections.Where(v => AssemblyViewTypeUtiltes.IsDetailSectionB(v.GetViewType())).ToList();
        }

        public List<View> AllViews { get; }
        public List<ViewSection> ElevationFront { get; }
        public List<ViewSection> ElevationBack { get; }
        public List<ViewSection> ElevationTop { get; }
        public List<ViewSection> ElevationBottom { get; }
        public List<ViewSection> ViewSectionLeft { get; }
        public List<ViewSection> ViewSectionRight { get; }
        public List<ViewSection> ElevationPlan { get; }
        public List<ViewSection> ViewSectionA { get; }
        public List<ViewSection> ViewSectionB { get; }

        /// <summary>
        /// Keeps the input order. With no types given, the result is empty.
        /// </summary>
        static List<ViewSection> Of(List<ViewSection> sections, params RevitAssemblyViewType[] types)
        {
            return sections.Where(v => types.Contains(v.GetViewType())).ToList();
        }
    }
}
