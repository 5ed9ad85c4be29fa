// ==========================================================
// Project: TelvaVia.Revit.Extentions
// FileName: ModelessForm_copyInstance.cs
//=============================================================
using System.Windows.Forms;
using Autodesk.Revit.DB;

namespace TelvaVia.Revit.Extentions.Forms
{
   /// <summary>
   /// Holds a snapshot of one element's id, insertion point, host and orientation; constructors and
   /// setters store values as given and getters return them unchanged, with no checks or derived
   /// values.
   /// </summary>
   public class SelectedElementsInfo
   {
      ElementId _id;
      XYZ _insertionPoint;
      Element _host;
      XYZ _facingOrientation;
      XYZ _handOrientation;
      /// <summary>
      /// Only the six-argument constructor or the Rotation setter assigns this; otherwise it stays
      /// 0.
      /// </summary>
      double _rotation;
      public XYZ HandOrientation
      {
         get => _handOrientation;
         set => _handOrientation = value;
      }
      public XYZ FacingOrientation
      {
         get => _facingOrientation;
         set => _facingOrientation = value;
      }
      public double Rotation
      {
         get => _rotation;
         set => _rotation = value;
      }
      public Element Host
      {
         get => _host;
         set => _host = value;
      }
      /// <summary>
      /// Leaves both orientation vectors null and rotation at 0, so callers reading them must
      /// handle those defaults.
      /// </summary>
      public SelectedElementsInfo(ElementId id, XYZ insertionPoint, Element host)
      {
         _id = id;
         _insertionPoint = insertionPoint;
         _host = host;
      }
      /// <summary>
      /// Arguments are stored without validation, so a null point, host or vector passes straight
      /// through.
      /// </summary>
      public SelectedElementsInfo(ElementId id, XYZ insertionPoint, Element host, XYZ facing, double rotation, XYZ handOrientation)
      {
         _id = id;
         _insertionPoint = insertionPoint;
         _host = host;
         _facingOrientation = facing;
         _rotation = rotation;
         _handOrientation = handOrientation;
      }

      public XYZ InsertionPoint
      {
         get => _insertionPoint;
         set => _insertionPoint = value;
      }
      /// <summary>
      /// Settable after construction, so the id can be changed independently of the other stored
      /// values.
      /// </summary>
      public ElementId Id
      {
         get => _id;
         set => _id = value;
      }
   }
}
