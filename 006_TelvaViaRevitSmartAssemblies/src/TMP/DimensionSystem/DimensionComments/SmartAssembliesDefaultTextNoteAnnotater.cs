/*
 * Turns the dimensions of one kind into text notes beside an element in a section view, and
 * returns per-note data that the underline placer uses to draw lines under them. For each
 * qualifying dimension it builds the comment text, decides whether the dimension runs horizontally
 * or vertically in the view, and picks the side and plane set to anchor against. It then offsets
 * the anchor, creates the note, measures its width and can move it below the dimension line.
 * Smart-dimension settings, when present, replace the comment with a formula result and can change
 * the note type. The formula evaluator is built on the first smart dimension and reused.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelvaVia.Common.ValueProviders.Interfaces;
using TelvaVia.ElementUtils;
using TelvaVia.Geometry;

using TelvaVia.Revit.Extentions.Utilities;
using TelvaVia.Revit.FramingDimensioning;
using TelvaVia.Revit.FramingDimensioning.DataAccess.Repositories;
using TelvaVia.Revit.FramingDimensioning.Common.Providers.ParameterProviders;
using TelvaVia.Revit.FramingDimensioning.BusinessLogic.Measure;
using TelvaVia.Revit.FramingDimensioning.BusinessLogic.Measure.ElementMeasurers;
using TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig;
using TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.Priority;
using TelvaVia.Utilities;
using TelvaVia.Utilities.EnumUtils;
using TelvaVia.WorkshopDrawings.TextNote;
using Autodesk.Revit.DB;

namespace TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.DimensionComments
{
    /// <summary>
    /// This class Prepaires Data and Creates TextNotes On The 4 Bounding Planes
    /// </summary>
    public class SmartAssembliesDefaultTextNoteAnnotater : ITextNotePlacer
    {
        /// <summary>
        /// The element's own four bounding planes. They give every corner point (pointCorner), are
        /// the default anchor planes, and are the only planes used for vertical dimensions.
        /// </summary>
        protected readonly FourBoundingPlanes _elementPlanes;
        /// <summary>
        /// Used only for horizontal dimensions, and only when JoinDimensionCorners is on together
        /// with the matching JoinBottomRightCorner or JoinTopRightCorner flag.
        /// </summary>
        private readonly FourBoundingPlanes _lastDimensionsPlanes;
        protected readonly SmartAssembliesSettingsVM _settings;

        /// <summary>
        /// Default note type. It is replaced per dimension when the smart settings name a type that
        /// resolves to a TextNoteType.
        /// </summary>
        private readonly TextNoteType _tnType;
        private readonly ViewSection _view;
        /// <summary>
        /// Stays null until the first smart dimension is met, then is kept for the rest of this
        /// instance's calls.
        /// </summary>
        private TextNoteFormulaEvaluator _textNoteFormulaEvaluator;
        /// <summary>
        /// Not used directly here. It is handed to the formula evaluator for counting elements in a
        /// dimension.
        /// </summary>
        private readonly Func<Dimension, List<Element>> _getElementsInDimensionForCountPurposes;
        private ISmartDimensionsAvailableParameterFilters _documentParametersProvider;

        /// <summary>
        /// The text width returned by GetTextWidth is multiplied by this factor to get the note
        /// width stored for underlines.
        /// </summary>
        private readonly double koefPixelsToFeet = 0.0011574074074074073;

        /// <summary>
        /// Only stores its arguments. Nothing is validated and no Revit query runs until
        /// CreateTextNotes.
        /// </summary>
        public SmartAssembliesDefaultTextNoteAnnotater(FourBoundingPlanes elementPlanes,FourBoundingPlanes lastDimensionsPlanes, SmartAssembliesSettingsVM settings, TextNoteType tnType, ViewSection view, Func<Dimension, List<Element>> getElementsInDimensionForCountPurposes, ISmartDimensionsAvailableParameterFilters documentParametersProvider)
        {
            _documentParametersProvider = documentParametersProvider;
            _elementPlanes = elementPlanes;
            _lastDimensionsPlanes = lastDimensionsPlanes;

            _settings = settings;

            _tnType = tnType;
            _view = view;

            _getElementsInDimensionForCountPurposes = getElementsInDimensionForCountPurposes;
        }

        /// <summary>
        /// Metod that does all the job of creating textNotes for 4 Bounding Planes and all the Data (Like Underlines, Etc...) Needed
        /// </summary>
        /// <param name="all">All Dimensions Related to the Hosting 4 OPlane Object</param>
        /// <param name="priorityType">Type of Comments We are Placing Now(Overall-eq Depth; Windows; Doors; Hole)</param>
        /// <returns>Return Data needed to place underlines under the Created TextNotes</returns>
        public List<TextNoteExtendedInfo> CreateTextNotes(List<DimensionInfo> all, DimensioningType dimType, DimensionableItemType priorityType)
        {
            // Collected per created note. It is returned even when an exception stops processing
            // part way.
            var textNoteData = new List<TextNoteExtendedInfo>();

            try
            {
                // If the priority list has no entry for priorityType, or its CreateNote is off, no
                // dimension is processed and an empty list comes back.
                PriorityItemOnOff<DimensionableItemType> priorityItem = _settings.DimesnionPrioritys.Priority.Find(x => x.Item == priorityType);

                if (priorityItem != null && priorityItem.CreateNote)
                {
                    // Only dimensions of the requested kind that have a Revit Dimension are
                    // handled. An exception while handling one skips just that dimension.
                    foreach (var dim in all.FindAll(x => x.DimensionType == dimType && x.Dimension != null).ToList())
                    {
                        try
                        {
                            var dimDimension = dim.Dimension;

                            //if dimension is hidden in view or dimension is assigned to glob.param with scope out of view => do not create dimension comment
                            if (dimDimension.IsHidden(_view) || !DimensionsUtilities.IsDimensionVisibleInView(_view, dimDimension))
                            {
                                continue;
                            }

                            TextNoteType textNoteType = _tnType;
                            // Default comment text. For smart dimensions it is overwritten below
                            // by the formula result.
                            string comment = dim.GetDimensionComment(priorityItem, _settings.DimesnionPrioritys.MarkComments, _view);

                            //smartAssemblyDimensions 1.2.X specific
                            if (IsSmartDimensionsDimension(dimDimension, out var smartDimensionInfo))
                            {
                                // Needs _view.Document, so the view must belong to a live document
                                // when the first smart dimension arrives.
                                if(_textNoteFormulaEvaluator is null)
                                _textNoteFormulaEvaluator = new TextNoteFormuleEvaluatorFactory(_view.Document, _documentParametersProvider).Create();

                                // Formula, text and ids are passed as found; the null-conditional
                                // chain means missing settings reach the evaluator as null.
                                comment = _textNoteFormulaEvaluator.GetDimensionComment(dimDimension, smartDimensionInfo.TextNoteData?.MainTextNoteSettings?.Formula,smartDimensionInfo.TextNoteData?.TextNoteText, _getElementsInDimensionForCountPurposes, dim.SmartDimensionsRuleCategoryId,dim.SmartDimensionsRuleGroupId);

                                // The type is only swapped when the whole id chain exists and the
                                // element resolves as a TextNoteType; otherwise the default or
                                // earlier type stays.
                                if (smartDimensionInfo.TextNoteData?.MainTextNoteSettings?.TextNoteSettings?.TextNoteType?.Id != null)
                                {
                                    var textTypeFromDimConfig = _view.Document.GetElement(smartDimensionInfo.TextNoteData.MainTextNoteSettings.TextNoteSettings.TextNoteType.Id) as TextNoteType;

                                    if (textTypeFromDimConfig != null)
                                    {
                                        textNoteType = textTypeFromDimConfig;
                                    }
                                }
                            }

                            // The dimension counts as vertical when the helper finds its line
                            // direction matching the view's up direction within 0.0001; every
                            // other direction is treated as horizontal.
                            bool s_isHorizontalView = true;
                            if (VectorUtils.IsVectorsEqualAnySideByPointCompare(_view.UpDirection, (dimDimension.Curve as Line).Direction, 0.0001)) { s_isHorizontalView = false; }

                            bool flipTextNote = false;
                            // With underlines on, a dimension on a side whose underline flag is
                            // off gets no note at all, not just no underline.
                            if (_settings.DimesnionPrioritys.NotePositioningSettings.PutNoteUnderlines)
                            {
                                if (s_isHorizontalView)
                                {
                                    if (dim.Position.Has(PositionType.Top) && (!_settings.DimesnionPrioritys.NotePositioningSettings.NoteUnderlineTop)) continue;
                                    if (dim.Position.Has(PositionType.Bottom) && (!_settings.DimesnionPrioritys.NotePositioningSettings.NoteUnderlineBottom)) continue;
                                }
                                else
                                {
                                    if (dim.Position.Has(PositionType.Left) && (!_settings.DimesnionPrioritys.NotePositioningSettings.NoteUnderlineLeft)) continue;
                                    if (dim.Position.Has(PositionType.Right) && (!_settings.DimesnionPrioritys.NotePositioningSettings.NoteUnderlineRight)) continue;
                                }
                            }

                            // In corner-join mode a top horizontal dimension starts flipped; the
                            // special-case hook below may invert this.
                            if (_settings.DimesnionPrioritys.NotePositioningSettings.JoinDimensionCorners)
                            {
                                if (s_isHorizontalView)
                                {
                                    if (dim.Position.Has(PositionType.Top))
                                    {
                                        flipTextNote = true;
                                    }
                                }
                            }

                            // Virtual hook; subclasses can change the flip decision after the
                            // defaults above.
                            flipTextNote = FlipNoteSpecialCaseShortDimension(dim, priorityItem, s_isHorizontalView, dimDimension, flipTextNote);

                            // textDirect is the way the note and its underline run; rotateDir is
                            // the perpendicular later used to move the note below the dimension.
                            XYZ textDirect = _view.RightDirection;
                            XYZ rotateDir = _view.UpDirection;
                            if (!s_isHorizontalView)
                            {
                                textDirect = _view.UpDirection.Negate();
                                rotateDir = _view.RightDirection.Negate();
                            }

                            TextAlignFlags textAlignment = TextAlignFlags.TEF_ALIGN_LEFT;
                            if (!s_isHorizontalView)
                            {
                                // In corner-join mode vertical dimensions are skipped, so no left
                                // or right notes are produced.
                                if (_settings.DimesnionPrioritys.NotePositioningSettings.JoinDimensionCorners)
                                {
                                    continue;
                                }
                                else
                                {
                                    textAlignment = TextAlignFlags.TEF_ALIGN_RIGHT;
                                }
                            }
                            //-------


                            XYZ pointNote = (dimDimension.Curve as Line).Origin;
                            // Starts as the dimension origin. Horizontal cases replace it with a
                            // projection onto the element's side plane, and vertical cases set it
                            // to the note anchor further down.
                            XYZ pointCorner = pointNote;
                            // Distance between the anchor on the chosen plane set and the matching
                            // element plane. It is zero when both are the element planes and is
                            // added to the underline width later.
                            double lineExtender = 0;
                            // When set, it replaces textDirect both for the offset push and as the
                            // stored underline direction.
                            XYZ flipSign = null;
                            PositionType notePosition;

                            if (s_isHorizontalView)
                            {
                                FourBoundingPlanes backgroundPlanes = _elementPlanes;   //Measure from Element
                                // Any horizontal dimension not marked Bottom goes to the Top
                                // branch.
                                if (dim.Position.Has(PositionType.Bottom))              //Hmm ... Not waht we should Base on? 
                                {
                                    if (_settings.DimesnionPrioritys.NotePositioningSettings.JoinDimensionCorners && _settings.DimesnionPrioritys.NotePositioningSettings.JoinBottomRightCorner) 
                                    { 
                                        backgroundPlanes = _lastDimensionsPlanes; //Measure from Last dim plane
                                    }

                                    notePosition = PositionType.Bottom;

                                    // Flipped bottom note: anchored on the left plane,
                                    // right-aligned, with the direction reversed so text and
                                    // underline run leftwards.
                                    if (flipTextNote)
                                    {
                                        pointNote = ProjectionUtils.PointProjectionOnPlane(backgroundPlanes.Left, pointNote);
                                        pointCorner = ProjectionUtils.PointProjectionOnPlane(_elementPlanes.Left, pointNote);
                                        textAlignment = TextAlignFlags.TEF_ALIGN_RIGHT;
                                        textDirect = textDirect.Negate();
                                    }
                                    else
                                    {
                                        // Unflipped bottom note: anchored on the right plane and
                                        // left-aligned, so it extends rightwards.
                                        pointNote = ProjectionUtils.PointProjectionOnPlane(backgroundPlanes.Right, pointNote);
                                        pointCorner = ProjectionUtils.PointProjectionOnPlane(_elementPlanes.Right, pointNote);

                                        textAlignment = TextAlignFlags.TEF_ALIGN_LEFT;
                                    }
                                }
                                else  //Top
                                {
                                    if (_settings.DimesnionPrioritys.NotePositioningSettings.JoinDimensionCorners && _settings.DimesnionPrioritys.NotePositioningSettings.JoinTopRightCorner)
                                    {
                                        backgroundPlanes = _lastDimensionsPlanes; //Measure from Last dim plane
                                    }
                                    else
                                    {
                                        backgroundPlanes = _elementPlanes;
                                    }

                                    notePosition = PositionType.Top;

                                    if (flipTextNote)
                                    {
                                        if (backgroundPlanes.Right != null)
                                        {
                                            pointNote = ProjectionUtils.PointProjectionOnPlane(backgroundPlanes.Right, pointNote);
                                            pointCorner = ProjectionUtils.PointProjectionOnPlane(_elementPlanes.Right, pointNote);
                                            textAlignment = TextAlignFlags.TEF_ALIGN_LEFT;
                                        }
                                    }
                                    else
                                    {
                                        // Unflipped top note: anchored on the left plane and
                                        // right-aligned. flipSign points leftwards, so offset and
                                        // underline go left while textDirect stays rightwards.
                                        pointNote = ProjectionUtils.PointProjectionOnPlane(backgroundPlanes.Left, pointNote);
                                        pointCorner = ProjectionUtils.PointProjectionOnPlane(_elementPlanes.Left, pointNote);
                                        flipSign = textDirect.Negate();
                                        textAlignment = TextAlignFlags.TEF_ALIGN_RIGHT;
                                    }
                                }

                                // Example: an anchor on the last-dimension plane 0.5 ft beyond the
                                // element plane gives lineExtender 0.5. At view scale 50 this adds
                                // 0.5 / 50 = 0.01 to the stored width.
                                lineExtender = pointNote.DistanceTo(pointCorner);
                            }
                            else
                            {
                                // Vertical dimensions use only the element planes, and anything
                                // not marked Left is handled as Right.
                                if (dim.Position.Has(PositionType.Left))
                                {
                                    notePosition = PositionType.Left;

                                    if (flipTextNote)
                                    {
                                        pointNote = ProjectionUtils.PointProjectionOnPlane(_elementPlanes.Top, pointNote);
                                        textDirect = textDirect.Negate();
                                        textAlignment = TextAlignFlags.TEF_ALIGN_LEFT;
                                    }
                                    else
                                    {
                                        // Unflipped left note: flipSign keeps the view-down
                                        // direction for the offset and underline, the text reads
                                        // upwards, and the anchor sits on the bottom plane.
                                        flipSign = textDirect;
                                        textDirect = textDirect.Negate();
                                        pointNote = ProjectionUtils.PointProjectionOnPlane(_elementPlanes.Bottom, pointNote);
                                    }
                                }
                                else                      //right
                                {
                                    notePosition = PositionType.Right;

                                    if (flipTextNote)
                                    {
                                        // Flipped right note: anchored on the bottom plane,
                                        // right-aligned, with the text direction kept as
                                        // view-down.
                                        pointNote = ProjectionUtils.PointProjectionOnPlane(_elementPlanes.Bottom, pointNote);
                                        textAlignment = TextAlignFlags.TEF_ALIGN_RIGHT;
                                    }
                                    else
                                    {
                                        // Unflipped right note: anchored on the top plane with the
                                        // text reversed to read upwards and left-aligned.
                                        pointNote = ProjectionUtils.PointProjectionOnPlane(_elementPlanes.Top, pointNote);
                                        textDirect = textDirect.Negate();
                                        textAlignment = TextAlignFlags.TEF_ALIGN_LEFT;
                                    }
                                }
                            }

                            if (!s_isHorizontalView)
                            {
                                // Assigned before the offset below, so a vertical underline starts
                                // at the unshifted anchor while the note itself moves.
                                pointCorner = pointNote;
                            }
                            // The offset setting is multiplied by the view scale before moving the
                            // anchor. Example: Offset 0.01 at scale 50 moves it 0.5 along
                            // flipSign, or along textDirect when flipSign is null; a zero offset
                            // leaves it in place.
                            if (!DoubleUtilities.IsZero(_settings.DimesnionPrioritys.Offset))
                            {
                                if (flipSign is null)
                                {
                                    pointNote += textDirect * (_settings.DimesnionPrioritys.Offset * (_view as View).Scale);
                                }
                                else
                                {
                                    pointNote += flipSign * (_settings.DimesnionPrioritys.Offset * (_view as View).Scale);
                                }
                            }

                            //------- Calculate Only - Creation Data

                            double rotationZ = 0;
                            // Vertical notes are rotated a quarter turn so they read along the
                            // dimension.
                            if (!s_isHorizontalView)
                            {
                                rotationZ = Math.PI / 2;
                            }

                            var TN_data = new TextNoteCreationData
                            {
                                Possition = pointNote,
                                Text = comment,
                                Alignment = textAlignment,
                                Rotation = rotationZ,
                            };

                            // Creation may return null. The note is then skipped without adding
                            // extended info.
                            var TN = TextNoteUtils.NewTextNote((_view as View).Document, _view as View, TN_data.Possition, TN_data.Alignment, TN_data.Text, textNoteType, TN_data.Rotation);

                            //------- Do alignment
                            if (TN != null)
                            {
                                // Alignment is written again through a parameter after creation.
                                TN.SetParameterValue((BuiltInParameter)(-1006308), (int)TN_data.Alignment);
                                TN.SetParameterValue((BuiltInParameter)(-1006309), 1024);   //set dament to center(at least were we sized it using .50 While creating

                                // Regenerating makes the parameter changes take effect before the
                                // note's text, type and height are read below.
                                DocumentRefreshUtils.RegenerateDocument(TN.Document);
                                
                                //---------------------------------
                                var pW = TextNoteUtils.GetTextWidth(TextNoteUtils.GetFont(TN.TextNoteType), TN.Text);

                                double width = pW.Width * koefPixelsToFeet;
                                double damentWidth = TN.TextNoteType.GetParameterValueAsDoubleNotNullable((BuiltInParameter)(-1006501));
                                width += 2 * damentWidth;

                                //Do Not Stretch Width of TextNote Thats Because tehre is Another Underline Algorithm past this.(we are doint nothink for this to work for this Method)
                                if (flipSign is null)
                                {
                                    // The stored width is width + Offset + lineExtender / scale,
                                    // all in unscaled units; the underline placer multiplies by
                                    // view scale. Example: 0.05 + 0.01 + 0.5 / 50 = 0.07, which
                                    // becomes 3.5 at scale 50.
                                    textNoteData.Add(new TextNoteExtendedInfo(TN, pointCorner, textDirect, width + _settings.DimesnionPrioritys.Offset + lineExtender / (_view as View).Scale, notePosition ,dimDimension?.DimensionType?.Name, dimDimension));
                                }
                                else
                                {
                                    textNoteData.Add(new TextNoteExtendedInfo(TN, pointCorner, flipSign, width + _settings.DimesnionPrioritys.Offset + lineExtender / (_view as View).Scale, notePosition, dimDimension?.DimensionType?.Name, dimDimension));
                                }

                                // Three moves along rotateDir: up by half the note height times
                                // scale, back by 0.3 × height × scale / 10, then by a
                                // dimension-type parameter value times scale. Example: height 0.01
                                // and scale 50 give +0.25 and then −0.015.
                                if (_settings.DimesnionPrioritys.TextNotePositionType == TextNotePosition.Below)
                                {
                                    double dimensionDamentOffset = dimDimension.DimensionType.GetParameterValueAsDoubleNotNullable((BuiltInParameter)(-1006401));

                                    TransformationUtils.MoveElement(TN, rotateDir * (TN.Height / 2 * (_view as View).Scale), true);
                                    TransformationUtils.MoveElement(TN, (rotateDir.Negate() * TN.Height * (0.3) * ((_view as View).Scale / 10.0)), false);

                                    //move below dimension toward the top
                                    TransformationUtils.MoveElement(TN, rotateDir * (dimensionDamentOffset * (_view as View).Scale), true);
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }
            catch
            {
            }
            return textNoteData;
        }

        /// <summary>
        /// Inverts the flip only for openings and closed-loop holes that have a single host-side
        /// reference, in corner-join mode, on horizontal dimensions. The helper must also report
        /// the extreme dimension points closer to the left element plane. Every other case returns
        /// flipNote unchanged.
        /// </summary>
        protected virtual bool FlipNoteSpecialCaseShortDimension(DimensionInfo dim, PriorityItemOnOff<DimensionableItemType> priorityItem,
            bool isHorizontal, Dimension dimDimension, bool flipNote)
        {
            if (dim.DimensionType == DimensioningType.Openings || dim.DimensionType == DimensioningType.ClosedLoopHole)
            {
                if (priorityItem.CreateDimensionWithSingleHostSideReference && _settings.DimesnionPrioritys.NotePositioningSettings.JoinDimensionCorners)
                {
                    if (isHorizontal && DimensionsUtilities.IsMostExtremeDimensionPointsCloserToFirstPlane(dimDimension, _elementPlanes.Left, _elementPlanes.Right, false))
                    {
                        flipNote = !flipNote;
                    }
                }
            }
            return flipNote;
        }

        /// <summary>
        /// A dimension counts as smart when the provider returns settings for it. A null provider
        /// result, or a null provider, means not smart.
        /// </summary>
        private bool IsSmartDimensionsDimension(Dimension dimension, out MeasurementSettingsFromDimensionConfig smartDimensionInfo)
        {
            smartDimensionInfo = _smartDimensionsSettingProvider?.Provide(dimension);
            return smartDimensionInfo != null;
        }

        /// <summary>
        /// Initialised inline, so each annotater holds its own provider instance.
        /// </summary>
        private readonly IValueProvider<Element, MeasurementSettingsFromDimensionConfig> _smartDimensionsSettingProvider = new DimensionSettingsPersister();
    }
}
