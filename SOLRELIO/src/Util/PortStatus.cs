namespace SOLRELIO.Util
{
    /// <summary>
    /// Status values are plain ints; the constants below give the meaning of each.
    /// </summary>
    public class PortStatus
    {
        /// <summary>
        /// These are static readonly fields, not constants, so they cannot be used as switch case
        /// labels.
        /// </summary>
        public static readonly int Available = 0;
        public static readonly int InUseByServer = 1;
        public static readonly int InUse = 2;

        /// <summary>
        /// Status of a port, numbered as the constants above.
        /// </summary>
        public enum PortStatusType
        {
            Available = 0,
            OpenedByUs = 1,
            OpenedByOthers = 2
        }


        #region API Properties
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        /// <summary>
        /// Gets or sets the type of the port.
        /// </summary>
        /// <value>The type of the port.</value>
        public int PortType
        {
            get { return _PortType; }
            set { _PortType = value; }
        }

        /// <summary>
        /// If 0 = Available (No device)
        ///    1 = Used by Server
        ///    2 = Used by device
        /// </summary>
        public int Status
        {
            get { return _Status; }
            set { _Status = value; }
        }

        /// <summary>
        /// Gets or sets the friendly name.
        /// </summary>
        /// <value>The friendly name.</value>
        public string FriendlyName
        {
            get { return _FriendlyName; }
            set { _FriendlyName = value; }
        }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>The description.</value>
        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }

        private string _Name;
        private int _PortType;
        private int _Status;
        private string _Description;
        private string _FriendlyName;
        #endregion
    }
}
