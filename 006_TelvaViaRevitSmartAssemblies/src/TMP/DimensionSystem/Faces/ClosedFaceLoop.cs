using System.Collections.Generic;
using System.Linq;

using Autodesk.Revit.DB;

namespace TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.Faces
{
    /// <summary>
    /// Groups the faces of one closed loop with their element transform, side faces and cut
    /// details, so the dimensioning code can handle the loop as a single cut.
    /// </summary>
    public class ClosedFaceLoop
    {

        /// <summary>
        /// Face collection for Closed Loop
        /// </summary>
        List<FaceAndReference> _faces = new List<FaceAndReference>();

        /// <summary>
        /// Creates NEW cut info about face collection
        /// </summary>
        CutInfo _cutInfo;

        /// <summary>
        /// Says true if contains other than the main Edge
        /// The inner Loop
        /// </summary>
        bool _isInnerLoop;

        /// <summary>
        /// The face described in _faces element transform
        /// </summary>
        Autodesk.Revit.DB.Transform _transformOfaFcesElement;

        /// <summary>
        /// Side cut faces
        /// </summary>
        List<FaceAndReference> _sideFaces;

        #region Constructors
        public ClosedFaceLoop(List<FaceAndReference> faces, bool isInnerLoop, Transform transformOfaFcesElement, TypeOfCut cutsType, TelvaVia.WorkshopDrawings.TextNote.PositionType position, List<FaceAndReference> sideFaces)
        {
            _faces = faces;
            _isInnerLoop = isInnerLoop;
            _transformOfaFcesElement = transformOfaFcesElement;
            // Any cut info built here starts as Standart with INVALID as its last type; only
            // cutsType and position come from the caller.
            _cutInfo = new CutInfo(cutsType, position, CutSubType.Standart, TypeOfCut.INVALID);
            _sideFaces = sideFaces;
        }

        public ClosedFaceLoop(List<FaceAndReference> faces, bool isInnerLoop, Transform transformOfaFcesElement, TypeOfCut cutsType, TelvaVia.WorkshopDrawings.TextNote.PositionType position, CutInfo cutInfo, List<FaceAndReference> sideFaces)
        {
            _faces = faces;
            _isInnerLoop = isInnerLoop;
            _transformOfaFcesElement = transformOfaFcesElement;
            // A given CutInfo is kept by reference and its TypeOfCut is overwritten, so the
            // caller's object changes too.
            if (cutInfo != null)
            {
                _cutInfo = cutInfo;
                _cutInfo.TypeOfCut = cutsType;
            }
            else
                _cutInfo = new CutInfo(cutsType, position, CutSubType.Standart, TypeOfCut.INVALID);
            _sideFaces = sideFaces;
        }
        #endregion

        #region Properties
        #region Cut info
        /// <summary>
        /// Creates NEW cut info about face collection
        /// </summary>
        public CutInfo CutInfo { get => _cutInfo; set => _cutInfo = value; }
        #endregion

        #region Side faces
        /// <summary>
        /// Side cut faces
        /// </summary>
        public List<FaceAndReference> SideFaces { get => _sideFaces; set => _sideFaces = value; }
        #endregion

        #region Trasform for the faces
        /// <summary>
        /// The face described in _faces element transform
        /// </summary>
        public Transform TransformOfaFcesElement { get => _transformOfaFcesElement; set => _transformOfaFcesElement = value; }
        #endregion

        /// <summary>
        /// Says true if contains other than the main Edge
        /// The inner Loop
        /// </summary>
        public bool IsInnerLoop { get => _isInnerLoop; set => _isInnerLoop = value; }

        /// <summary>
        /// Face collection for Closed Loop
        /// </summary>
        public List<FaceAndReference> Faces { get => _faces; set => _faces = value; }
        #endregion

        #region Static methods
        /// <summary>
        /// True only when both loops hold the same number of faces and each face of cut has a
        /// stable reference in cut_2. Duplicates are not counted, so {A,A} matches {A,B}. Any
        /// exception, such as a null loop or reference, gives false.
        /// </summary>
        public static bool IsSame(ClosedFaceLoop cut, ClosedFaceLoop cut_2, Document doc)
        {
            try
            {
                // Comparing counts first skips the costly stable representation calls when the
                // sizes differ.
                if (cut.Faces.Count == cut_2.Faces.Count)
                {
                    bool b = true;
                    for (int i = 0; i < cut.Faces.Count; i++)
                    {
                        // Both references are compared as stable strings in doc, because Reference
                        // objects for the same face are not equal by identity.
                        if (!cut_2.Faces.Any(x => x.Reference.ConvertToStableRepresentation(doc) == cut.Faces[i].Reference.ConvertToStableRepresentation(doc)))
                        {
                            b = false;
                            break;
                        }
                    }
                    return b;
                }
            }
            catch { }
            return false;
        }
        #endregion
    }
}
