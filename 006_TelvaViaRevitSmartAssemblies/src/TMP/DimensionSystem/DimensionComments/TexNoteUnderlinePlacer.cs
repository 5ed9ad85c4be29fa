/*
 * Draws underline detail curves under the text notes the annotater created, then returns those
 * curves followed by all the notes. Notes are grouped by side, and every underline on one side
 * gets the widest note's width so they line up. Each line starts at the note's stored corner point
 * and runs along its stored direction for that width times the view scale. It may then be
 * lengthened to a dimension end point and gets the line style named after the dimension's type. A
 * failure on one line skips only that line.
 */
using System.Collections.Generic;
using System.Linq;
using TelvaVia.ElementUtils;
using TelvaVia.Geometry;

using TelvaVia.Revit.Extentions.Utilities;
using TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig;
using TelvaVia.WorkshopDrawings.TextNote;
using Autodesk.Revit.DB;

namespace TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.DimensionComments
{
    //Class Create and place underlines 
    public class TexNoteUnderlinePlacer
    {
        private readonly View _view;
        private readonly SmartAssembliesSettingsVM _settings;
        private readonly List<TextNoteExtendedInfo> _createdTextNotes;
        private readonly IDetailLineStyleSetter _detailLineStyleSetter;
        public TexNoteUnderlinePlacer(View view, SmartAssembliesSettingsVM settings,  List<TextNoteExtendedInfo> createdTextNotes, IDetailLineStyleSetter detailLineStyleSetter)
        {
            _view = view;
            _settings = settings;
            _createdTextNotes = createdTextNotes;
            _detailLineStyleSetter = detailLineStyleSetter;
        }
        /// <summary>
        /// Metod That does all the job of creating underlines
        /// </summary>
        /// <returns>Retrun the list of all elements created by this Class</returns>
        public List<Element> CreateTextNoteLines()
        {
            List<Element> tmpElements = new List<Element>();

            try
            {
                // When note position is None, or neither underlines nor corner joining is on, no
                // lines are drawn but the notes are still returned.
                if (_settings.DimesnionPrioritys.TextNotePositionType != TextNotePosition.None)
                {
                    if (_settings.DimesnionPrioritys.NotePositioningSettings.PutNoteUnderlines || _settings.DimesnionPrioritys.NotePositioningSettings.JoinDimensionCorners)
                    {
                        // Subtracted once from each side's shared width, before any scaling.
                        double LINE_WIDTH_OFFSET = 0.007106540508059268;

                        //list of positions for which to create underlines
                        List<PositionType> positionList = new List<PositionType>();
                        // Underline flags take precedence: when underlines are on, only the
                        // flagged sides are drawn, and corner joining alone selects all four
                        // sides.
                        if (_settings.DimesnionPrioritys.NotePositioningSettings.PutNoteUnderlines)
                        {
                            if (_settings.DimesnionPrioritys.NotePositioningSettings.NoteUnderlineTop)
                                positionList.Add(PositionType.Top);
                            if (_settings.DimesnionPrioritys.NotePositioningSettings.NoteUnderlineBottom)
                                positionList.Add(PositionType.Bottom);
                            if (_settings.DimesnionPrioritys.NotePositioningSettings.NoteUnderlineLeft)
                                positionList.Add(PositionType.Left);
                            if (_settings.DimesnionPrioritys.NotePositioningSettings.NoteUnderlineRight)
                                positionList.Add(PositionType.Right);
                        }
                        else if (_settings.DimesnionPrioritys.NotePositioningSettings.JoinDimensionCorners)
                        {
                            //join all corners
                            positionList = new List<PositionType>() { PositionType.Top, PositionType.Bottom, PositionType.Left, PositionType.Right };
                        }

                        //create underlines
                        foreach (PositionType position in positionList)
                        {
                            List<TextNoteExtendedInfo> notelist = _createdTextNotes.FindAll(x => x.SimplifiedPosition == position);

                            if (notelist.Count > 0)
                            {
                                // Example: widths 0.06 and 0.08 on one side give 0.08 minus the
                                // fixed amount, times 0.9 when the global flag is set, for every
                                // line on that side.
                                double width = notelist.Max(x => x.TextNoteWidth);

                                width -= 1 * LINE_WIDTH_OFFSET;

                                if (GLOBAL_DIMENSION_SETTINGS.TRY_TO_FIX_TEXNOTE_WIDTH_2015BUG)
                                {
                                    width = width * 0.9;
                                }

                                foreach (TextNoteExtendedInfo tmpInfo in notelist)
                                {
                                    try
                                    {
                                        XYZ pointFrom = tmpInfo.DimensionOrigin;
                                        // The width is in unscaled units, so it is multiplied by
                                        // the view scale. Example: a width of 0.07 at scale 50
                                        // gives a 3.5 ft line.
                                        XYZ pointTo = tmpInfo.DimensionOrigin + tmpInfo.TextNoteLineDirection * width * _view.Scale;
                                        Line line = LineUtils.NewLineBound(pointFrom, pointTo);
                                        // When the info holds a closest dimension end point, the
                                        // line is lengthened to reach it.
                                        if (tmpInfo.ClosestDimensionEndPoint != null)
                                        {
                                            line = LineUtils.LengthenLineToPoint(line, tmpInfo.ClosestDimensionEndPoint);
                                        }

                                        DetailCurve ret = _view.Document.Create.NewDetailCurve(_view, line);
                                        if (ret != null)
                                        {
                                            // The style is chosen by the dimension type's name,
                                            // and the curve keeps its default style when no
                                            // allowed style has that name.
                                            _detailLineStyleSetter.SetDetailLineStyleIfNeeded(ret, tmpInfo.TextNotedDimensionTypeName);

                                            tmpElements.Add(ret);
                                        }
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
            }

            // Notes are appended after the lines, including when no lines were drawn or an
            // exception stopped drawing.
            tmpElements.AddRange(_createdTextNotes.Select(x => x.TNote));

            return tmpElements;
        }


    }

}
