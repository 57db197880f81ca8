/*
 * Holds nine default strings for a group, each stored in its own field and exposed through a
 * get/set property tagged with ConfigXMLField. Each tag name matches its property name with a
 * lowercase first letter. Setters store the value as given with no checks, so any field left unset
 * reads as null.
 */
using System;

using SOLRELIO.Configuration;

namespace SOLRELIO.Common
{
    /// <summary>
    /// Group Definition
    /// </summary>
    [Serializable]
    public class GroupDefinition : ElementDefinition
    {
        /// <summary>
        /// The first three fields carry only a number, while the other six name a row (2 or 3) and
        /// a column (1 to 3). There is no row 1 form.
        /// </summary>
        private string sDefaultPV1;
        private string sDefaultPV2;
        private string sDefaultPV3;
        private string sDefaultRow2Column1PV;
        private string sDefaultRow2Column2PV;
        private string sDefaultRow2Column3PV;
        private string sDefaultRow3Column1PV;
        private string sDefaultRow3Column2PV;
        private string sDefaultRow3Column3PV;
        /// <summary>
        /// Each tag name pairs with exactly one property and one field, for example defaultPV1 with
        /// DefaultPV1 and sDefaultPV1. Adding a property means keeping all three names in step.
        /// </summary>
        [ConfigXMLField("defaultPV1")]
        public string DefaultPV1
        {
            get
            {
                return sDefaultPV1;
            }
            set
            {
                sDefaultPV1 = value;
            }
        }
        [ConfigXMLField("defaultPV2")]
        public string DefaultPV2
        {
            get
            {
                return sDefaultPV2;
            }
            set
            {
                sDefaultPV2 = value;
            }
        }
        [ConfigXMLField("defaultPV3")]
        public string DefaultPV3
        {
            get
            {
                return sDefaultPV3;
            }
            set
            {
                sDefaultPV3 = value;
            }
        }

        /// <summary>
        /// The row and column properties follow the same pattern, and each tag string is distinct,
        /// so no two properties share an XML name.
        /// </summary>
        [ConfigXMLField("defaultRow2Column1PV")]
        public string DefaultRow2Column1PV
        {
            get
            {
                return sDefaultRow2Column1PV;
            }
            set
            {
                sDefaultRow2Column1PV = value;
            }
        }

        [ConfigXMLField("defaultRow2Column2PV")]
        public string DefaultRow2Column2PV
        {
            get
            {
                return sDefaultRow2Column2PV;
            }
            set
            {
                sDefaultRow2Column2PV = value;
            }
        }

        [ConfigXMLField("defaultRow2Column3PV")]
        public string DefaultRow2Column3PV
        {
            get
            {
                return sDefaultRow2Column3PV;
            }
            set
            {
                sDefaultRow2Column3PV = value;
            }
        }

        [ConfigXMLField("defaultRow3Column1PV")]
        public string DefaultRow3Column1PV
        {
            get
            {
                return sDefaultRow3Column1PV;
            }
            set
            {
                sDefaultRow3Column1PV = value;
            }
        }

        [ConfigXMLField("defaultRow3Column2PV")]
        public string DefaultRow3Column2PV
        {
            get
            {
                return sDefaultRow3Column2PV;
            }
            set
            {
                sDefaultRow3Column2PV = value;
            }
        }

        /// <summary>
        /// Last of the nine, it reads back exactly what was set, including null or empty strings.
        /// </summary>
        [ConfigXMLField("defaultRow3Column3PV")]
        public string DefaultRow3Column3PV
        {
            get
            {
                return sDefaultRow3Column3PV;
            }
            set
            {
                sDefaultRow3Column3PV = value;
            }
        }
    }
}
