/*
 * Writes chord geometry from computed chord data onto a Revit truss instance: each chord's
 * horizontal length, offset and slope go into the instance parameters whose names the chord
 * carries. InstanceParameterModel writes the bottom chords and then the top chords from a
 * TrussChordData. InstanceParameterModelLine writes only a given list of bottom chords and then
 * regenerates the truss's document. Both keep the truss and data given at construction, hold a
 * bottom-chord write failure until their remaining work is done, and then rethrow it.
 */
using System.Collections.Generic;
using TelvaVia.ElementUtils;
using TelvaVia.Truss.AssemblyTT.RT.TrussData;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

namespace TelvaVia.Truss.AssemblyTT.RT.Update
{
    /// <summary>
    /// Задача этого класса - обновить параметры телеги
    /// </summary>
    public class InstanceParameterModel
    {
        private TrussChordData _tcd;
        private Autodesk.Revit.DB.Structure.Truss _truss;
        public InstanceParameterModel(TrussChordData tcd, Autodesk.Revit.DB.Structure.Truss truss)
        {
            _tcd = tcd;
            _truss = truss;
        }

        /// <summary>
        /// Bottom and top chords are written in separate try blocks, so a failure in the bottom
        /// chords does not stop the top chords; it is thrown again once they are written. Within
        /// one block, however, the first failure skips every chord after it.
        /// </summary>
        internal void Update()
        {
            System.Exception writeError = null;
            #region Update Bottom Chords Parameters
            try
            {
                foreach (BottomChord bc in _tcd.BottomChords.Chords)
                {
                    ParameterUtilsAc.SetParameterValue(_truss, bc.LengthParameterName, bc.HorizontalLength);
                    ParameterUtilsAc.SetParameterValue(_truss, bc.OffsetParameterName, bc.Offset);
                    ParameterUtilsAc.SetParameterValue(_truss, bc.SlopeParameterName, bc.Slope);
                }
            }
            catch (System.Exception ex)
            {
                writeError = ex;
            }
            #endregion
            #region Update Top Chords Parameters
            // Errors among the top chords are swallowed, so only a bottom-chord error ever reaches
            // the caller.
            try
            {
                foreach (TopChord tc in _tcd.TopChords.Chords)
                {
                    ParameterUtilsAc.SetParameterValue(_truss, tc.LengthParameterName, tc.HorizontalLength);
                    ParameterUtilsAc.SetParameterValue(_truss, tc.OffsetParameterName, tc.Offset);
                    ParameterUtilsAc.SetParameterValue(_truss, tc.SlopeParameterName, tc.Slope);
                }
            }
            catch
            {
            }
            #endregion
            // ExceptionDispatchInfo rethrows the captured exception with its original stack trace
            // rather than starting a new one here.
            if (writeError != null)
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(writeError).Throw();
        }
    }

    /// <summary>
    /// Обновляет только параметры нижнего пояса
    /// </summary>
    public class InstanceParameterModelLine
    {
        private List<BottomChord> _bottomModel;
        private Autodesk.Revit.DB.Structure.Truss _truss;
        public InstanceParameterModelLine(List<BottomChord> bottomModel, Autodesk.Revit.DB.Structure.Truss truss)
        {
            _bottomModel = bottomModel;
            _truss = truss;
        }

        /// <summary>
        /// Writes the bottom chords in list order; the first failure skips the rest of the list.
        /// </summary>
        internal void Update()
        {
            System.Exception writeError = null;
            #region Update Bottom Chords Parameters
            try
            {
                foreach (BottomChord bc in _bottomModel)
                {
                    ParameterUtilsAc.SetParameterValue(_truss, bc.LengthParameterName, bc.HorizontalLength);
                    ParameterUtilsAc.SetParameterValue(_truss, bc.OffsetParameterName, bc.Offset);
                    ParameterUtilsAc.SetParameterValue(_truss, bc.SlopeParameterName, bc.Slope);
                }
            }
            catch (System.Exception ex)
            {
                writeError = ex;
            }
            #endregion

            // Regeneration runs even when a write failed, so the document is regenerated with the
            // values written before the failure. A regeneration error is swallowed and never
            // replaces the write error.
            try
            {
                DocumentRefreshUtils.RegenerateDocument(_truss.Document);
            }
            catch
            {
            }
            if (writeError != null)
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(writeError).Throw();
        }
    }


}
