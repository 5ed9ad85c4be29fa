/*
 * Finds the planar faces of a Revit element, and of its lowest-level subcomponents, whose normals
 * run along a search direction or against it, and sorts them along that direction. It can also
 * drop faces whose material does not belong to the element, and it finds faces that share an edge
 * with a given face. Geometry comes from CopiedGeometryHelper, which gives the faces plus the
 * transform that is stored with each FaceAndReference. GetAllJoinedFaces on a face picks edge
 * loops with GetNeededLoops and records each adjacent face once as a JoinedFaceInfo. The
 * JoinedFaceInfo overload takes a joined face as the new starting face. GetNeededLoop and
 * GetNeededLoopsMainFace use the static DOCUMENT, not a document argument, for edge stable
 * representations. Most methods swallow exceptions and return empty or partial results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelvaVia.ElementUtils;
using TelvaVia.ElementUtils.GeometryUtils;
using TelvaVia.ElementUtils.StorageClasses;
using TelvaVia.Geometry;
using TelvaVia.Revit.FramingExtensions4D.Forms.AssemblyErrorReport;
using XYZ_Revit = Autodesk.Revit.DB.XYZ;
using Autodesk.Revit.DB;


namespace TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.Faces
{
	/// <summary>
	/// Groups a face, a face sharing an edge with it, and that shared edge; GetAllJoinedFaces
	/// builds all three with the starting face's transform.
	/// </summary>
	public class JoinedFaceInfo
	{
		FaceAndReference mainFace;
		FaceAndReference joinedFace;
		FaceAndReference edgeJoin;

		public FaceAndReference MainFace { get => mainFace; set => mainFace = value; }
		public FaceAndReference JoinedFace { get => joinedFace; set => joinedFace = value; }
		public FaceAndReference EdgeJoin { get => edgeJoin; set => edgeJoin = value; }
	}

	public static class FacesUtilities
	{

		#region General
		/// <summary>
		/// Shared static document used by GetNeededLoop and GetNeededLoopsMainFace when converting
		/// edge references to stable representations.
		/// </summary>
		public static Document DOCUMENT;
		#endregion
		#region Other
		/// <summary>
		/// Global switch read by FilterOutByMaterial; when false, that method returns its input
		/// list unchanged.
		/// </summary>
		public static bool FILTER_BY_MATERIAL = true;
		#endregion


		/// <summary>
		/// Getter to load proper geometry for main element of the assembly xFraming2.0
		/// </summary>
		/// <param name="t">returning argument, element transform</param>
		public static List<PlanarFace> GetPlanarFacesByDirection(View view, Element element, XYZ_Revit searchDirection, out Transform t, out CopiedGeometryHelper allFaces)
		{
			List<PlanarFace> result = new List<PlanarFace>();

			t = null;


			var h = new CopiedGeometryHelper(element, view, false);

			t = h.T;
			allFaces = h;
			#region Solution 1
			// Exceptions are swallowed after t and allFaces are set, so callers still get the
			// transform and geometry when the search fails.
			try
			{
				//...We need to filter out those planner faces that has more then 1 edge assciated

				result = FaceUtils.FindPlannarFacesByDirection(element.Document, ref searchDirection, t, h.Faces);

				// Keeps only faces with fewer than two edge loops, so a face with an opening
				// (outer loop plus hole loop) is dropped.
				result = result.FindAll(x => x.EdgeLoops.Size < 2);
			}
			catch { }

			#endregion
			return result;
		}
		/// <summary>
		/// Same direction search on an existing helper, without creating new geometry and without
		/// the single-loop filter.
		/// </summary>
		public static List<PlanarFace> GetPlanarFacesByDirection(View view, Element element, XYZ_Revit searchDirection, CopiedGeometryHelper h)
		{
			List<PlanarFace> result = new List<PlanarFace>();
			try
			{
				result = FaceUtils.FindPlannarFacesByDirection(element.Document, ref searchDirection, h.T, h.Faces);
			}
			catch { }
			return result;
		}


		public static List<FaceAndReference> GetPlanarFacesPlusNestedByDirection(View view, Element element, XYZ_Revit searchDirection, out Transform t, out List<FaceAndReference> allFaces)
		{
			allFaces = new List<FaceAndReference>();
			List<FaceAndReference> result = new List<FaceAndReference>();

			t = null;

			CopiedGeometryHelper mainHelper = new CopiedGeometryHelper(element, view, false);

			t = mainHelper.T;
			//Make sure that transform is NOT NULL
			if (t == null) t = Transform.Identity;

			if (mainHelper.Faces != null)
				foreach (var f in mainHelper.Faces.FindAll(x => x is PlanarFace))
				{
					allFaces.Add(new FaceAndReference(f as PlanarFace, t));
				}

			try
			{
				result = FindPlannarFacesByDirection(element.Document, ref searchDirection, t, allFaces);
			}
			catch { }

			List<Element> lowLevelElements = SubComponentsUtils.GetAllLowestLevelSubcomonents(new List<Element> { element });
			// The element itself is removed so its faces, already gathered above, are not searched
			// and added a second time.
			lowLevelElements.RemoveAll(x => x.Id == element.Id);

			//Let's add all nested related Faces
			foreach (Element e in lowLevelElements)
			{
				Transform l = null;
				CopiedGeometryHelper h = new CopiedGeometryHelper(e, view, false);

				l = h.T;
				//Make sure that transform is NOT NULL
				if (l == null) l = Transform.Identity;

				var allRelatedNestedsFaces = new List<FaceAndReference>();
				if (h.Faces != null)
					foreach (var f in h.Faces.FindAll(x => x is PlanarFace))
					{
						allRelatedNestedsFaces.Add(new FaceAndReference(f as PlanarFace, l));
					}

				try
				{
					List<FaceAndReference> allFacesList = FindPlannarFacesByDirection(element.Document, ref searchDirection, l, allRelatedNestedsFaces);
					if (allFacesList != null)
					{
						allFaces.AddRange(allRelatedNestedsFaces);
						// Nested matches are appended after the main element's, so the result is
						// sorted within each element's group, not across the whole list.
						result.AddRange(allFacesList);
					}
				}
				catch { }



			}

			return result;

		}

		//===================================================================================
		public static List<PlanarFace> FindPlannarFacesByDirection(Element element, XYZ_Revit searchDirection, out Transform t, View v)
		{
			t = null;
			List<PlanarFace> result = new List<PlanarFace>();

			try
			{
				// This is true for any non-null element, so a null element leaves t null and
				// returns an empty list.
				if (element is Element)
				{
					var h = new CopiedGeometryHelper(element, v, false);

					t = h.T;
					result = FaceUtils.FindPlannarFacesByDirection(element.Document, ref searchDirection, t, h.Faces);
				}
			}
			catch { }

			return result;
		}

		/// <summary>
		/// Overload with the arguments in another order; it forwards to the ref version below.
		/// </summary>
		public static List<FaceAndReference> FindPlannarFacesByDirection(Document doc, List<FaceAndReference> allFaces, XYZ_Revit searchDirection, Transform t)
		{
			return FindPlannarFacesByDirection(doc, ref searchDirection, t, allFaces);
		}

		public static List<FaceAndReference> FindPlannarFacesByDirection(Document doc, ref XYZ searchDirection, Transform t, List<FaceAndReference> allFaces)
		{
			List<FaceAndReference> result = new List<FaceAndReference>();

			try
			{
				// The value is copied to locals because C# lambdas cannot capture a ref parameter.
				XYZ_Revit searchDirectionTMP = searchDirection;
				XYZ_Revit searchDirectionNegate = searchDirection.Negate();

				// A face matches when its normal equals the direction or its opposite. For
				// direction +Z, both the top (+Z) and bottom (−Z) faces of a slab are kept.
				result = allFaces.Where(face => face.Face is Autodesk.Revit.DB.PlanarFace).Select(face => new { face, geometry = face.Face as PlanarFace }).Where(a => a.face.GetNormal().IsAlmostEqualTo(searchDirectionTMP) || a.face.GetNormal().IsAlmostEqualTo(searchDirectionNegate)).Select(a => a.face).ToList();

				result = OrderFacesByDirection(doc, result, searchDirection);
			}
			catch { }

			return result;
		}

		//===================================================================
		public static List<FaceAndReference> OrderFacesByDirection(Document doc, List<FaceAndReference> faces, XYZ direction)
		{
			try
			{
				// Sort key: each face origin is projected onto an unbounded line through the
				// origin along direction, then measured to the point 10000 units along it. Faces
				// further along the direction sort first. Example: direction +Z with origins at
				// z=0 and z=5 gives distances 10000 and 9995, so the z=5 face comes first.
				XYZ_Revit tstP = XYZ_Revit.Zero + (direction * 10000);
				var tstLine = LineUtils.NewLineUnbound(XYZ_Revit.Zero, direction);
				faces = faces.OrderBy(x => ProjectionUtils.GetPointProjected(tstLine, x.GetOrigin()).DistanceTo(tstP)).ToList();
			}
			catch { }
			return faces;
		}

		#region Filter by material option
		public static List<FaceAndReference> FilterOutByMaterial(Element element, List<FaceAndReference> allFacesByDirection)
		{
			// Walls skip the material filter and keep all faces.
			if (!(element is Wall) && FILTER_BY_MATERIAL) //We don't apply this filter for Wall only elements
			{
				List<FaceAndReference> PlanarFacesByDirectionFiltered = new List<FaceAndReference>();
				Dictionary<int, Material> allMatireals = new Dictionary<int, Material>();
				List<Material> elementMaterials = CollectorUtils.GetMaterials(element);
				// When the element reports no materials a warning is logged, and every face whose
				// material can be read is then kept.
				if (elementMaterials.Count == 0)
					AssemblyErrorLoger.Log(ReportItemType.Warning_1);
				foreach (FaceAndReference face in allFacesByDirection)
				{
					Autodesk.Revit.DB.Material mat = ElementInfoUtils.GetFaceMaterial(element.Document, face.Face);
					// A face whose material cannot be determined is dropped in both branches.
					if (mat != null)
					{
						if (!allMatireals.ContainsKey(mat.Id.IntegerValue))
							allMatireals.Add(mat.Id.IntegerValue, mat);

						if (elementMaterials.Count > 0)
						{
							if (elementMaterials.Any(x => x.Id == mat.Id))
								PlanarFacesByDirectionFiltered.Add(face);
						}
						else
							PlanarFacesByDirectionFiltered.Add(face);
					}
				}


				// A second warning is logged when filtering removed every face of a non-empty
				// input.
				if (allFacesByDirection.Count > 0 && PlanarFacesByDirectionFiltered.Count == 0)
					AssemblyErrorLoger.Log(ReportItemType.Warning_2);
				allFacesByDirection = PlanarFacesByDirectionFiltered;
			}
			return allFacesByDirection;
		}
		#endregion

		#region GetFaceMinMax
		/// <summary>
		/// Min and max are the face points at the corners of its UV bounding box, not a 3D box, so
		/// on a non-rectangular face they can lie outside its boundary. Both stay null on failure.
		/// </summary>
		public static void GetFaceMinMax(FaceAndReference f, out XYZ_Revit min, out XYZ_Revit max)
		{
			min = null;
			max = null;
			try
			{
				var bb = f.Face.GetBoundingBox();
				min = f.Face.Evaluate(bb.Min);
				max = f.Face.Evaluate(bb.Max);
			}
			catch { }
		}
			#endregion



		/// <summary>
		/// Independent from sub face element !
		/// </summary>
		public static List<JoinedFaceInfo> GetAllJoinedFaces(FaceAndReference mainFace, Document doc)
		{

			List<JoinedFaceInfo> result = new List<JoinedFaceInfo>();
			try
			{
				// Each edge has two adjacent faces and one of them is usually the main face, which
				// IsValidJoinedFace rejects, so each neighbour is recorded once.
				foreach (EdgeArray loop in GetNeededLoops(mainFace))
				{
					if (loop != null && !loop.IsEmpty)
					{
						foreach (Edge edge in loop)
						{
							Face f1 = edge.GetFace(0);
							Face f2 = edge.GetFace(1);

							#region Face 1
							if (IsValidJoinedFace(mainFace, result, f1, doc))
							{
								JoinedFaceInfo n = new JoinedFaceInfo();
								n.MainFace = mainFace;
								n.JoinedFace = new FaceAndReference(f1, mainFace.T);
								// The shared edge is wrapped with the main face's transform, like
								// the joined face.
								n.EdgeJoin = new FaceAndReference(edge.Reference, new PointAndItem(null, edge), mainFace.T);
								result.Add(n);
							}
							#endregion
							#region Face 2
							if (IsValidJoinedFace(mainFace, result, f2, doc))
							{
								JoinedFaceInfo n = new JoinedFaceInfo();
								n.MainFace = mainFace;
								n.JoinedFace = new FaceAndReference(f2, mainFace.T);
								n.EdgeJoin = new FaceAndReference(edge.Reference, new PointAndItem(null, edge), mainFace.T);
								result.Add(n);
							}
							#endregion
						}
					}
				}
			}
			catch { }
			return result;
		}

		/// <summary>
		/// Continues from an earlier result: its JoinedFace becomes the new main face, and the loop
		/// is picked by the edge it shared with the earlier face.
		/// </summary>
		public static List<JoinedFaceInfo> GetAllJoinedFaces(JoinedFaceInfo mainFace, Document doc)
		{

			List<JoinedFaceInfo> result = new List<JoinedFaceInfo>();
			try
			{
				foreach (EdgeArray loop in GetNeededLoops(mainFace))
				{
					if (loop != null && !loop.IsEmpty)
					{
						foreach (Edge edge in loop)
						{
							Face f1 = edge.GetFace(0);
							Face f2 = edge.GetFace(1);
							// The shared edge's stable representation is stored on each new joined
							// face. It stays empty if conversion throws and becomes null if the
							// edge has no reference.
							string edgeStableRepresentation = string.Empty;

							try
							{
								edgeStableRepresentation = edge.Reference?.ConvertToStableRepresentation(doc);
							}
							catch { }

							#region Face 1
							if (IsValidJoinedFace(mainFace.JoinedFace, result, f1, doc))
							{
								JoinedFaceInfo n = new JoinedFaceInfo();
								n.MainFace = mainFace.JoinedFace;
								n.JoinedFace = new FaceAndReference(f1, mainFace.JoinedFace.T) { EdgeJoinStableRepresentation = edgeStableRepresentation };
								n.EdgeJoin = new FaceAndReference(edge.Reference, new PointAndItem(null, edge), mainFace.JoinedFace.T);
								result.Add(n);
							}
							#endregion
							#region Face 2
							if (IsValidJoinedFace(mainFace.JoinedFace, result, f2, doc))
							{
								JoinedFaceInfo n = new JoinedFaceInfo();
								n.MainFace = mainFace.JoinedFace;
								n.JoinedFace = new FaceAndReference(f2, mainFace.JoinedFace.T) { EdgeJoinStableRepresentation = edgeStableRepresentation };
								n.EdgeJoin = new FaceAndReference(edge.Reference, new PointAndItem(null, edge), mainFace.JoinedFace.T);
								result.Add(n);
							}
							#endregion
						}
					}
				}
			}
			catch { }
			return result;
		}


		/// <summary>
		/// With several loops, all of them are returned only if no two loop boxes overlap. If
		/// boxes overlap, with one loop, or on error, only the longest loop is used.
		/// </summary>
		static List<EdgeArray> GetNeededLoops(FaceAndReference mainFace)
		{
			List<EdgeArray> result = new List<EdgeArray>();
			try
			{
				//Choose the correct loop
				if (mainFace.Face.EdgeLoops.Size > 1)
				{
					List<EdgeArray> enterLoops = new List<EdgeArray>();
					//Making the Bounding Boxes surely that we deal with "inside & outside" LOOP
					foreach (EdgeArray edgeArray in mainFace.Face.EdgeLoops)
					{
						enterLoops.Add(edgeArray);
					}

					var BBoxes = new List<Tuple<Outline, EdgeArray>>();
					foreach (EdgeArray AnEdgeArray in enterLoops)
					{
						var constPoints = new List<XYZ>();
						foreach (Edge edge in AnEdgeArray)
						{
							var c = edge.AsCurve();
							constPoints.Add(CurveUtils.GetEndPoint(c, 0));
							constPoints.Add(CurveUtils.GetEndPoint(c, 1));

						}
						// The box is seeded from the first edge's two end points, so an empty loop
						// throws here and falls back to the longest loop.
						Outline outlineBbox = new Outline(constPoints[0], constPoints[1]);

						for (int u = 2; u < constPoints.Count; u++)
						{
							outlineBbox.AddPoint(constPoints[u]);
						}

						BBoxes.Add(new Tuple<Outline, EdgeArray>(outlineBbox, AnEdgeArray));
					}

					var s = true;
					for (int i = 0; i < BBoxes.Count - 1; i++)
					{
						for (int u = i + 1; u < BBoxes.Count; u++)
						{
							// A hole loop's box lies inside the outer loop's box, so a face with
							// openings usually fails this test and uses only the longest loop.
							if (BBoxes[i].Item1.Intersects(BBoxes[u].Item1, 0))
								s = false;
						}
					}

					if (s)
						return BBoxes.Select(x => x.Item2).ToList();
				}
			}
			catch { }

			EdgeArray loopEdge = CurveArrayUtils.GetLongestEdgeLoop(mainFace.Face.EdgeLoops);

			result = new List<EdgeArray> { loopEdge };

			return result;
		}

		/// <summary>
		/// Wraps the single loop from GetNeededLoop; the foundOnJoined flag is discarded.
		/// </summary>
		public static List<EdgeArray> GetNeededLoops(JoinedFaceInfo mainFace)
		{
			bool foundOnJoined;
			return new List<EdgeArray>() { GetNeededLoop(mainFace, out foundOnJoined) };
		}

		/// <summary>
		/// With several loops on the joined face, returns the loop containing the edge shared with
		/// the main face, matched by stable representation. foundOnJoined is true only in that
		/// case; otherwise the longest loop is returned.
		/// </summary>
		public static EdgeArray GetNeededLoop(JoinedFaceInfo mainFace, out bool foundOnJoined)
		{
			foundOnJoined = false;
			//Choose the correct loop
			EdgeArray Loop = new EdgeArray();
			try
			{
				if (mainFace.JoinedFace.Face.EdgeLoops.Size > 1)
				{
					string EdgeStableRep = mainFace.EdgeJoin.Edge.Item.Reference.ConvertToStableRepresentation(DOCUMENT);
					List<EdgeArray> edgeArrays = new List<EdgeArray>();
					foreach (EdgeArray edgeArray in mainFace.JoinedFace.Face.EdgeLoops)
					{
						foreach (Edge edge in edgeArray)
						{
							if (edge.Reference.ConvertToStableRepresentation(DOCUMENT) == EdgeStableRep)
							{
								foundOnJoined = true;
								return edgeArray;
							}
						}
					}
				}
			}
			catch { }

			Loop = CurveArrayUtils.GetLongestEdgeLoop(mainFace.JoinedFace.Face.EdgeLoops);
			return Loop;
		}

		/// <summary>
		/// Same loop choice as GetNeededLoop, but on the main face of the pair, with no found flag.
		/// </summary>
		public static List<EdgeArray> GetNeededLoopsMainFace(JoinedFaceInfo mainFace)
		{
			List<EdgeArray> result = new List<EdgeArray>();
			//Choose the correct loop
			EdgeArray loopEdge;
			try
			{
				if (mainFace.MainFace.Face.EdgeLoops.Size > 1)
				{
					string EdgeStableRep = mainFace.EdgeJoin.Edge.Item.Reference.ConvertToStableRepresentation(DOCUMENT);
					List<EdgeArray> edgeArrays = new List<EdgeArray>();
					foreach (EdgeArray edgeArray in mainFace.MainFace.Face.EdgeLoops)
					{
						foreach (Edge edge in edgeArray)
						{
							if (edge.Reference.ConvertToStableRepresentation(DOCUMENT) == EdgeStableRep)
							{
								result.Add(edgeArray);
								return result;
							}
						}
					}
				}
			}
			catch { }

			loopEdge = CurveArrayUtils.GetLongestEdgeLoop(mainFace.MainFace.Face.EdgeLoops);
			result = new List<EdgeArray> { loopEdge };

			return result;
		}

		#region Private methods
		/// <summary>
		/// Rejects null, the reference face itself, and any face already in result, so a face
		/// reached through several edges is added once. Any exception counts as invalid.
		/// </summary>
		static bool IsValidJoinedFace(FaceAndReference face, List<JoinedFaceInfo> result, Face f, Document doc)
		{
			bool isValid = false;
			try
			{
				if (f != null && !face.IsEqualTo(f, doc) && !result.Any(x => x.JoinedFace.IsEqualTo(f, doc)))
					isValid = true;
			}
			catch { }
			return isValid;
		}
		#endregion
	}
}
