/*
 * Defines a configuration item as an FDAVariableDefinition that also records the name of a data
 * item under the dataItemName key.
 */
using System;
using System.Windows.Controls;
using SOLRELIO.Common;
using SOLRELIO.Client;
using SOLRELIO.Configuration;

namespace SOLRELIO.Common
{
    /// <summary>
    ///     element defintion for configration item
    /// </summary>
    [Serializable]
    public class ConfigrationItemDefinition : FDAVariableDefinition
    {

        #region Members
        /// <summary>
        /// Starts as an empty string rather than null, though the setter still accepts null.
        /// </summary>
        private string _dataItemName = string.Empty;
        #endregion
        #region Properties
        /// <summary>
        ///     Get/Set the Data item name
        /// </summary>
        [ConfigXMLField("dataItemName")]
        public string DataItemName
        {
            get
            {
                return _dataItemName;
            }
            set
            {
                _dataItemName = value;
            }
        }
        #endregion
    }
}
