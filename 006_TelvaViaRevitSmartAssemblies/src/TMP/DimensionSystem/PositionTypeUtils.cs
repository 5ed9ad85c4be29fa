using Autodesk.Revit.DB;
using TelvaVia.ElementExtentions;
using TelvaVia.WorkshopDrawings.TextNote;
using TelvaVia.Geometry;
using TelvaVia.ElementUtils;
using TelvaVia.GeometryAnalyzer;

namespace TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem
{
    public static class PositionTypeUtils
    {
        /// <summary>
        /// Classifies a face-hosted or element-hosted family instance by the face of its host it
        /// sits on. Returns 0 when the element is not a FamilyInstance, when no side matches, or
        /// when any step throws, since every exception is swallowed.
        /// </summary>
        public static PositionType GetPositionType(Element castInElement, View v, PositionVectors pv, Transform transform, Element mainElement)
        {
            PositionType positionType  = 0;

            try
            {
                if (castInElement is FamilyInstance fi)
                {
                    if (fi.HostFace is not null)
                    {
                        Element hostElemInFace = HostUtils.GetHostFromHostFace(fi);
                        if (hostElemInFace is null)
                            hostElemInFace = fi.GetHostElement();

                        Transform tr = transform;
                        // When the host is not the main element, the transform passed in does not
                        // apply, so the transform is re-read from the cast-in element's geometry
                        // before the face is classified.
                        if (hostElemInFace.Id != mainElement.Id)
                        {
                            FaceUtils.GetFacesAll(castInElement, out transform, false, false);
                            tr = transform;
                        }

                        positionType = GetPositionType(hostElemInFace.GetGeometryObjectFromReference(fi.HostFace) as PlanarFace, pv, tr);
                    }
                    else
                    {
                        // Without a host face, the host itself is classified recursively. A nested
                        // host whose own host lacks a face recurses again, and the chain ends when
                        // an element is not a FamilyInstance or has no host.
                        Element hostElemInFace = HostUtils.GetHostFromHostFace(fi);
                        if (hostElemInFace is null)
                            hostElemInFace = fi.GetHostElement();
                        if (hostElemInFace is not null)
                        {
                            positionType = GetPositionType
                                (hostElemInFace,
                                v, pv, transform, mainElement);
                        }
                        
                    }
                }
            }
            catch { }

            return positionType;
        }

        /// <summary>
        /// Tests the face against each view direction in a fixed order and returns the first match:
        /// Bottom, Top, Back, Front, Left, Right. Returns 0 for a null face or when nothing
        /// matches.
        /// </summary>
        public static PositionType GetPositionType(PlanarFace hostFace,
                                                   PositionVectors pv,
                                                   Transform transform)
        {
            PositionType positionType = 0;

            if (hostFace is not null)
            {
                XYZ v = null;
                XYZ c = pv.Right;
                XYZ d = pv.Right;
                // When the view's right vector is vertical, it cannot serve as the reference
                // direction for top, bottom, front and back faces. The cross product of Z and
                // Front then gives a horizontal one, and Back is used for the top and bottom
                // tests.
                if (VectorUtils.IsVectorsEqualAnySide(XYZ.BasisZ, c))
                {
                    c = XYZ.BasisZ.CrossProduct(pv.Front);
                    d = pv.Back;
                }

                if (hostFace.IsTopFace(pv.Bottom, v, d, transform))
                {
                    return PositionType.Bottom;
                }
                else if (hostFace.IsTopFace(pv.Top, v, d, transform))
                {
                    return PositionType.Top;
                }
                else if (hostFace.IsTopFace(pv.Back, v, c, transform))
                {
                    return PositionType.Back;
                }
                else if (hostFace.IsTopFace(pv.Front, v, c, transform))
                {
                    return PositionType.Front;
                }
                else if (hostFace.IsTopFace(pv.Left, v, pv.Back, transform))
                {
                    return PositionType.Left;
                }
                else if (hostFace.IsTopFace(pv.Right, v, pv.Back, transform))
                {
                    return PositionType.Right;
                }
            }

            return positionType;
        }

        internal static bool IsWidthPossition(PositionType pickedPosition)
        {
            return IsLeftRight(pickedPosition);
        }

        internal static bool IsFrontBackPosition(PositionType position)
        {
            // HasFlag with the combined value is true only when both Front and Back are set, which
            // the first two terms already cover.
            return position.HasFlag(PositionType.Front) |
                   position.HasFlag(PositionType.Back) |
                   position.HasFlag((PositionType.Front | PositionType.Back));
        }

        internal static bool IsSidePosition(PositionType position)
        {
            return !IsFrontBackPosition(position);
        }

        internal static bool IsLeftRight(PositionType position)
        {
            // Unlike the flag tests above, this matches exact values only, so Left or Right
            // combined with any other flag returns false.
            switch (position)
            {
                case PositionType.Left:
                case (PositionType.Left | PositionType.Right):
                case PositionType.Right:
                    return true;
                default:
                    break;
            }

            return false;
        }

        internal static bool IsTopBottom(PositionType position)
        {
            return position.HasFlag(PositionType.Top) |
                   position.HasFlag(PositionType.Bottom);
        }
    }

}
