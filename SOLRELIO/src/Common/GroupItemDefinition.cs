using System;

using SOLRELIO.Configuration;

namespace SOLRELIO.Common
{
    /// <summary>
    /// This class stores all information of Grid Widget stored in ConfigDB
    /// </summary>
    [Serializable]
    public class GroupItemDefinition : ElementDefinition
    {
        /// <summary>
        /// Each of the nine priority properties maps one attribute, pv1Priority to pv9Priority,
        /// straight onto its own field. Nothing here checks the value, and an attribute absent from
        /// the configuration leaves its property null.
        /// </summary>
        private string _pV1Priority;
        /// <summary>
        /// Gets or sets the pV1Priority, a PVItem constant.
        /// </summary>
        [ConfigXMLField("pv1Priority")]
        public string pv1Priority
        {
            get { return _pV1Priority; }
            set { this._pV1Priority = value; }
        }

        /// <summary>
        /// Same pattern as pv1Priority. The field and XML names must stay in step with the
        /// numbering, or values load into the wrong slot.
        /// </summary>
        private string _pV2Priority;
        /// <summary>
        /// Gets or sets the pV2Priority, a PVItem constant.
        /// </summary>
        [ConfigXMLField("pv2Priority")]
        public string pv2Priority
        {
            get { return _pV2Priority; }
            set { this._pV2Priority = value; }
        }

        private string _pV3Priority;
        /// <summary>
        /// Gets or sets the pV3Priority, a PVItem constant.
        /// </summary>
        [ConfigXMLField("pv3Priority")]
        public string pv3Priority
        {
            get { return _pV3Priority; }
            set { this._pV3Priority = value; }
        }

        private string _pV4Priority;
        /// <summary>
        /// Gets or sets the pV4Priority, a PVItem constant.
        /// </summary>
        [ConfigXMLField("pv4Priority")]
        public string pv4Priority
        {
            get { return _pV4Priority; }
            set { this._pV4Priority = value; }
        }

        private string _pV5Priority;
        /// <summary>
        /// Gets or sets the pV5Priority, a PVItem constant.
        /// </summary>
        [ConfigXMLField("pv5Priority")]
        public string pv5Priority
        {
            get { return _pV5Priority; }
            set { this._pV5Priority = value; }
        }

        private string _pV6Priority;
        /// <summary>
        /// Gets or sets the pV6Priority, a PVItem constant.
        /// </summary>
        [ConfigXMLField("pv6Priority")]
        public string pv6Priority
        {
            get { return _pV6Priority; }
            set { this._pV6Priority = value; }
        }
        private string _pV7Priority;
        /// <summary>
        /// Gets or sets the pV7Priority, a PVItem constant.
        /// </summary>
        [ConfigXMLField("pv7Priority")]
        public string pv7Priority
        {
            get { return _pV7Priority; }
            set { this._pV7Priority = value; }
        }

        private string _pV8Priority;
        /// <summary>
        /// Gets or sets the pV8Priority, a PVItem constant.
        /// </summary>
        [ConfigXMLField("pv8Priority")]
        public string pv8Priority
        {
            get { return _pV8Priority; }
            set { this._pV8Priority = value; }
        }

        /// <summary>
        /// pv9Priority is the highest slot declared. A tenth slot needs a new field and property
        /// with its own ConfigXMLField name.
        /// </summary>
        private string _pV9Priority;
        /// <summary>
        /// Gets or sets the pV9Priority, a PVItem constant.
        /// </summary>
        [ConfigXMLField("pv9Priority")]
        public string pv9Priority
        {
            get { return _pV9Priority; }
            set { this._pV9Priority = value; }
        }



    }
}
