/*
 * Builds six direction vectors for an assembly element's top, bottom, left, right, front and back.
 * They come either from a Revit view's up, right and view directions, mapped by assembly view
 * type, or from an assembly transform applied to the world axes. Each path picks one vector of
 * each opposite pair and negates it for the other. Static helpers re-express a set as a front
 * elevation sees it, or tip a front set so its top points back.
 */
using Autodesk.Revit.DB;
using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop;

namespace TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem
{
    public class PositionVectors
    {
        public XYZ Top { get; set; }
        public XYZ Bottom { get; set; }

        public XYZ Left { get; set; }
        public XYZ Right { get; set; }

        public XYZ Front { get; set; }
        public XYZ Back { get; set; }

        public RevitAssemblyViewType ViewType { get; set; }

        /// <summary>
        /// With useCurrentView true, the view's own axes are used whatever viewType is, which
        /// matches the front mapping; otherwise Init chooses the mapping by type.
        /// </summary>
        public PositionVectors(View v, RevitAssemblyViewType viewType, bool useCurrentView)
        {
            if (useCurrentView)
            {
                ViewType = viewType;
                Top = v.UpDirection;
                Right = v.RightDirection;
                Front = v.ViewDirection;
                Bottom = Top.Negate();
                Left = Right.Negate();
                Back = Front.Negate();
            }
            else
            {
                Init(v, viewType);
            }
        }

        public PositionVectors(View v, RevitAssemblyViewType viewType)
        {
            Init(v, viewType);
        }

        /// <summary>
        /// The section and plan-detail checks take priority, because isSection then skips the
        /// switch. A type matched by neither leaves all six vectors null, though ViewType is still
        /// set.
        /// </summary>
        private void Init(View v, RevitAssemblyViewType viewType)
        {
            ViewType = viewType;
            bool isSection = false;
            if (AssemblyViewTypeUtiltes.IsDetailSectionA(viewType))
            {
                isSection = true;
                SetFront(v);
            }
            else if (AssemblyViewTypeUtiltes.IsDetailSectionB(viewType))
            {
                isSection = true;
                SetLeft(v);
            }
            else if (AssemblyViewTypeUtiltes.IsPlanDetail(viewType))
            {
                isSection = true;
                SetTop(v);
            }
            if (!isSection)
            {
                switch (viewType)
                {
                    case RevitAssemblyViewType.PlanUp:
                    case RevitAssemblyViewType.PlanRightedDown:
                        SetTop(v);
                        break;
                    case RevitAssemblyViewType.ElevationLeft:
                    case RevitAssemblyViewType.ElevationRightedRight:
                        SetLeft(v);
                        break;
                    case RevitAssemblyViewType.ElevationFront:
                    case RevitAssemblyViewType.ElevationBack:
                        SetFront(v);
                        break;
                }
            }
        }

        private void NegateAll()
        {
            Top = Top.Negate();
            Right = Right.Negate();
            Front = Front.Negate();

            Bottom = Top.Negate();
            Left = Right.Negate();
            Back = Front.Negate();
        }

        /// <summary>
        /// Six directions left unset, for a caller that sets them itself.
        /// </summary>
        public PositionVectors()
        {
        }

        /// <summary>
        /// With a null transform the result is the world frame: Top +Z, Left -X, Front -Y, so Right
        /// +X and Back +Y. OfVector applies only the transform's rotation, not its origin.
        /// </summary>
        public PositionVectors(Transform assemblyTransform)
        {
            Top = XYZ.BasisZ;
            Left = XYZ.BasisX.Negate();
            Front = XYZ.BasisY.Negate();
            if (assemblyTransform != null)
            {
                Top = assemblyTransform.OfVector(Top);
                Left = assemblyTransform.OfVector(Left);
                Front = assemblyTransform.OfVector(Front);
            }
            Bottom = Top.Negate();
            Right = Left.Negate();
            Back = Front.Negate();
        }

        /// <summary>
        /// For a view of the element's left side: Revit's ViewDirection points toward the viewer,
        /// so Left is the view direction and the element's front lies along the view's right.
        /// </summary>
        private void SetLeft(View v)
        {
            Top = v.UpDirection;
            Right = v.ViewDirection.Negate();
            Front = v.RightDirection;
            Bottom = Top.Negate();
            Left = Right.Negate();
            Back = Front.Negate();
        }

        /// <summary>
        /// For a view from above: Top is the view direction and the element's front faces the
        /// bottom of the screen.
        /// </summary>
        private void SetTop(View v)
        {
            Top = v.ViewDirection;
            Right = v.RightDirection;
            Front = v.UpDirection.Negate();
            Bottom = Top.Negate();
            Left = Right.Negate();
            Back = Front.Negate();
        }

        private void SetFront(View v)
        {
            Top = v.UpDirection;
            Right = v.RightDirection;
            Front = v.ViewDirection;
            Bottom = Top.Negate();
            Left = Right.Negate();
            Back = Front.Negate();
        }

        /// <summary>
        /// Returns the vectors a front elevation would have, given vectors pv built for viewType.
        /// For ElevationFront, pv itself is returned, not a copy. Otherwise Top, Right and Front
        /// are copied, swapped by view type below, and their opposites recomputed. If any step
        /// throws, the result is null or partly filled.
        /// </summary>
        public static PositionVectors GetForntViewPositionVectors(PositionVectors pv, RevitAssemblyViewType viewType)
        {
            PositionVectors pvFRONT = null;
            try
            {
                if (viewType == RevitAssemblyViewType.ElevationFront)
                {
                    pvFRONT = pv;
                    return pvFRONT;
                }
                try
                {
                    pvFRONT = new PositionVectors(null, RevitAssemblyViewType.ElevationRightedFront);
                }
                catch { }

                pvFRONT.Top = pv.Top;
                pvFRONT.Right = pv.Right;
                pvFRONT.Front = pv.Front;

                // Example: vectors from SetTop have Top as the view direction and Back as view up,
                // so this gives Top as view up and Front as the view direction, as SetFront would.
                if (viewType == RevitAssemblyViewType.PlanRightedDown || AssemblyViewTypeUtiltes.IsPlanDetail(viewType))
                {
                    pvFRONT.Top = pv.Back;
                    pvFRONT.Front = pv.Top;
                }

                if (viewType == RevitAssemblyViewType.PlanUp)
                {
                    pvFRONT.Top = pv.Front;
                    pvFRONT.Front = pv.Bottom;
                }

                if (viewType == RevitAssemblyViewType.ElevationRightedRight || AssemblyViewTypeUtiltes.IsDetailSectionB(viewType))
                {
                    pvFRONT.Right = pv.Back;
                    pvFRONT.Front = pv.Right;
                }

                // Example: vectors from SetLeft have Front as view right and Left as the view
                // direction, so this gives back Right as view right and Front as the view
                // direction.
                if (viewType == RevitAssemblyViewType.ElevationLeft)
                {
                    pvFRONT.Right = pv.Front;
                    pvFRONT.Front = pv.Left;
                }
                if (viewType == RevitAssemblyViewType.ElevationBack)
                {
                    pvFRONT.Right = pv.Left;
                    pvFRONT.Front = pv.Back;
                }
                pvFRONT.Bottom = pvFRONT.Top.Negate();
                pvFRONT.Left = pvFRONT.Right.Negate();
                pvFRONT.Back = pvFRONT.Front.Negate();
            }
            catch
            {

            }
            return pvFRONT;
        }

        /// <summary>
        /// Tips a front set forward about its Right axis: the old top becomes the front and the old
        /// back becomes the top. Example: Top (0,0,1) and Front (0,-1,0) give Top (0,1,0), Front
        /// (0,0,1) and Back (0,0,-1). The null argument selects the transform constructor, so pv
        /// starts on world axes and stays that way if pvFront is null.
        /// </summary>
        internal static PositionVectors RotateFrontToTop(PositionVectors pvFront)
        {
            PositionVectors pv = new PositionVectors(null);
            try
            {
                pv.Front = pvFront.Front;
                pv.Back = pvFront.Back;

                pv.Top = pvFront.Top;
                pv.Bottom = pvFront.Bottom;

                pv.Left = pvFront.Left;
                pv.Right = pvFront.Right;
                pv.Top = pvFront.Back;
                pv.Right = pvFront.Right;
                pv.Front = pvFront.Top;

                pv.Bottom = pv.Top.Negate();
                pv.Left = pv.Right.Negate();
                pv.Back = pv.Front.Negate();
            }
            catch
            {

            }
            return pv;
        }
    }
}
