/*
 * Base for tabs whose two images change as the pointer moves over captions. A primary 2D path and
 * a secondary 3D path are built from a folder and a base name. Hovering a UiGroupCaption adds its
 * DisplayImage and DisplayImageSecondary as suffixes, and leaving restores the unsuffixed images.
 * The folder prefix is switched by global state: a non-Void host type picks floor images, and the
 * steel tool picks metal images. Subclasses set BaseImagePath and BaseImageName, then call
 * SetDefaultImages.
 */
using System.Windows.Input;
using System.Xml.Serialization;
using TelvaVia.CommonControls.UI.TreeConfiguration.Classes;
using TelvaVia.Revit.FramingExtensions4D.Forms.PartConfiguration.View;
using TelvaVia.Revit.WPFStyles.Base;

namespace TelvaVia.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs
{
    public class MouseMoveChangeImageTabBase : TreeViewTabProviderBase
    {
        /// <summary>
        /// Public fields read on every image rebuild, so they must be set before SetDefaultImages
        /// runs.
        /// </summary>
        public string BaseImagePath = "";
        public string BaseImageName = "";


        public void SetDefaultImages()
        {
            SetSecondaryImage("");
            SetPrimaryImage("");
        }

        /// <summary>
        /// Example: base name X with parameter 2 gives {folder}X_3D_2.png, and a blank parameter
        /// gives {folder}X_3D.png.
        /// </summary>
        private void SetSecondaryImage(string parameter)
        {
            if (!string.IsNullOrWhiteSpace(parameter))
                TabOutterImage = $"{GetBaseImagePath()}{BaseImageName}_3D_{parameter}.png";
            else
                TabOutterImage =  $"{GetBaseImagePath()}{BaseImageName}_3D.png";
        }

        /// <summary>
        /// Swaps the resource prefix for an alternate image root. Example: Resources\Images\Tabs\T\
        /// with a Void host and the steel tool becomes Resources\ImagesM\Tabs\T\. A path without
        /// the expected prefix is returned unchanged because Replace finds nothing.
        /// </summary>
        private string GetBaseImagePath()
        {
            var str1ToReplace = "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\Images";
            
            if (BaseImagePath.Contains("NonSheathingParts"))
            {
              
                str1ToReplace = "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\NonSheathingParts\\Images";
                // The host type is checked before the tool, so a floor host always takes a Floor
                // image set, and the steel tool then chooses Metal over Wood.
                if (GLOBAL_STATE.FRAME_HOST_TYPE != FrameHostType.Void)
                {
                    if (GLOBAL_STATE.IsSteelTool()) return BaseImagePath.Replace(str1ToReplace,"pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\NonSheathingParts\\ImagesFloorMetal");
                    
                    return BaseImagePath.Replace(str1ToReplace,"pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\NonSheathingParts\\ImagesFloorWood");

                }

                // With a Void host and no steel tool, execution falls through and the original
                // path is kept.
                if (GLOBAL_STATE.IsSteelTool()) return BaseImagePath.Replace(str1ToReplace,"pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\NonSheathingParts\\ImagesM");
                }
            else
            {

                if (GLOBAL_STATE.FRAME_HOST_TYPE != FrameHostType.Void)
                {
                    if (GLOBAL_STATE.IsSteelTool()) return BaseImagePath.Replace(str1ToReplace, "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\ImagesFloorMetal");

                    return BaseImagePath.Replace(str1ToReplace, "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\ImagesFloorWood");

                }

                if (GLOBAL_STATE.IsSteelTool()) return BaseImagePath.Replace(str1ToReplace, "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\ImagesM");


            }
            return BaseImagePath;
        }

        private void SetPrimaryImage(string parameter)
        {
            if (!string.IsNullOrWhiteSpace(parameter))
                TabInnerImage =  $"{GetBaseImagePath()}{BaseImageName}_2D_{parameter}.png";
            else
                TabInnerImage = $"{GetBaseImagePath()}{BaseImageName}_2D.png";
        }

        /// <summary>
        /// Created lazily on first read and cached; the setter can replace it.
        /// </summary>
        ICommand _mouseEnterCommand;

        [XmlIgnore]
        public ICommand MouseEnterCommand
        {
            get
            {
                if (_mouseEnterCommand == null)
                {
                    _mouseEnterCommand = new RelayCommandWithRS(param => MouseEnter(param));
                }

                return _mouseEnterCommand;
            }
            set { _mouseEnterCommand = value; }
        }

        ICommand _mouseLeaveCommand;

        [XmlIgnore]
        public ICommand MouseLeaveCommand
        {
            get
            {
                if (_mouseLeaveCommand == null)
                {
                    _mouseLeaveCommand = new RelayCommandWithRS(param => MouseLeave(param));
                }

                return _mouseLeaveCommand;
            }
            set { _mouseLeaveCommand = value; }
        }

        /// <summary>
        /// Anything that is not a UiGroupCaption leaves the images unchanged. Blank keys fall back
        /// to the unsuffixed images. Example: a caption with DisplayImage 2 and an empty secondary
        /// key gives {name}_2D_2.png and {name}_3D.png. Exceptions are swallowed so that hovering
        /// cannot fail.
        /// </summary>
        private void MouseEnter(object param)
        {
            try
            {
                if (param != null)
                {
                    var caption = param as UiGroupCaption;
                    if (caption != null)
                    {
                        if (!string.IsNullOrWhiteSpace(caption.DisplayImage))
                        {
                            SetPrimaryImage(caption.DisplayImage);
                        }
                        else
                        {
                            SetPrimaryImage("");
                        }

                        if (caption != null)
                        {
                            if (!string.IsNullOrWhiteSpace(caption.DisplayImageSecondary))
                            {
                                SetSecondaryImage(caption.DisplayImageSecondary);
                            }
                            else
                            {
                                SetSecondaryImage("");
                            }
                        }
                    }
                }
            }
            catch
            {
                ;
            }
        }

        /// <summary>
        /// Resets both images to their unsuffixed defaults.
        /// </summary>
        private void MouseLeave(object param)
        {
            SetDefaultImages();
        }
    }
}
