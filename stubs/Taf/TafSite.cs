// Stand-in for the TAF host (WinCore.TPAppFwk.Base): the site it hands a control panel on Install,
// answering with the views it was given and showing the background image on the host window.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Dcl;

namespace DRAVEVIO.Robotics.WinCore.TPAppFwk.Base
{
    /// <summary>
    /// A view installed on the pendant.
    /// </summary>
    public class TacStartPanelInfo
    {
        /// <summary>
        /// Describes a view by its assembly, control type and description.
        /// </summary>
        public TacStartPanelInfo(string assemblyName, string controlType, string itemDescription)
        {
            AssemblyName = assemblyName;
            ControlType = controlType;
            ItemDescription = itemDescription;
        }

        /// <summary>
        /// The view's assembly.
        /// </summary>
        public string AssemblyName { get; }

        /// <summary>
        /// The view's control type.
        /// </summary>
        public string ControlType { get; }

        /// <summary>
        /// The view's description.
        /// </summary>
        public string ItemDescription { get; }
    }

    /// <summary>
    /// The views installed on the pendant.
    /// </summary>
    public class TacStartPanelInfos : List<TacStartPanelInfo>
    {
    }

    /// <summary>
    /// The host's list of installed views.
    /// </summary>
    public interface ITafTPAppControlInfoSite
    {
        /// <summary>
        /// Gives the installed views.
        /// </summary>
        void GetStartPanelTypes(out TacStartPanelInfos startPanelTypes);
    }

    /// <summary>
    /// The host's other services.
    /// </summary>
    public interface ITafMisc
    {
        /// <summary>
        /// Shows the image file as the background; an empty name goes back to the default.
        /// </summary>
        void SetNewBackgroundImage(string fileName);
    }

    /// <summary>
    /// The site that the host hands a control panel.
    /// </summary>
    public class TafSite : ITafTPAppControlInfoSite, ITafMisc
    {
        private readonly Control _host;
        private readonly TacStartPanelInfos _views;

        /// <summary>
        /// Creates the site of the host window and the installed views.
        /// </summary>
        public TafSite(Control host, TacStartPanelInfos views)
        {
            _host = host;
            _views = views;
        }

        /// <summary>
        /// Gives the views the site was given.
        /// </summary>
        public void GetStartPanelTypes(out TacStartPanelInfos startPanelTypes)
        {
            startPanelTypes = _views;
        }

        /// <summary>
        /// Shows the image file as the background of the host window.
        /// </summary>
        public void SetNewBackgroundImage(string fileName)
        {
            Image image = null;
            if (fileName != string.Empty)
            {
                try
                {
                    image = Image.FromFile(fileName);
                }
                catch (Exception e)
                {
                    throw new GeneralException("Not an image: " + fileName, e);
                }
            }
            _host.BackgroundImage = image;
        }
    }
}
