using System;
using SOLRELIO.Common;
using SOLRELIO.Core;
using SOLRELIO.Network;
namespace SOLRELIO.Windows
{
    /// <summary>
    /// Represents root node for each Device.
    /// </summary>
    public class DeviceNode : Node
    {
        #region Public Properties

        private DeviceIdentity _DeviceInfo = null;
        /// <summary>
        /// Gets the device related info.
        /// </summary>
        /// <value>The device info.</value>
        public DeviceIdentity DeviceInfo
        {
            get { return _DeviceInfo; }
            set 
            {
                _DeviceInfo = value;
                OnPropertyChanged("DeviceInfo");
            }
        }

        private bool _IsSupported = false;
        public bool IsSupported
        {
            get { return _IsSupported; }
            set { _IsSupported = value;}
        }

        #endregion Public Properties


        #region constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceNode"/> class.
        /// </summary>
        public DeviceNode()
            : base()
        {
            // The node type is set before anything else, so every constructor path, including the
            // one taking an identity, ends up as a Device node.
            Type = NodeTypes.Device;
            // Application.Current is null outside a running WPF application, for example in tests;
            // the node is then left without an icon instead of throwing.
            if (System.Windows.Application.Current != null)
                Icon = System.Windows.Application.Current.FindResource("PlaceHolderIcon") as System.Windows.Media.ImageSource;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceNode"/> class.
        /// </summary>
        /// <param name="deviceInfo">The device info.</param>
        public DeviceNode(DeviceIdentity deviceInfo)
            : this()
        {
            // This assigns the field directly, so no DeviceInfo change notification is raised
            // during construction.
            this._DeviceInfo = deviceInfo;
        }
        #endregion constructors
    }
}
