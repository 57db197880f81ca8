using System;

using SOLRELIO.Configuration;

namespace SOLRELIO.Common
{
    /// <summary>
    /// This class stores all information of PVAssignemnt
    /// </summary>
    [Serializable]
    public class PVAssignmentDefinition : ControlDefinition
    {
        private string _controlType;
        /// <summary>
        /// Gets or sets the ControlType.
        /// </summary>
        [ConfigXMLField("controltype")]
        public string ControlType
        {
            get { return _controlType; }
            set { _controlType = value; }
        }

        /// <summary>
        /// Defaults to false, meaning the label is placed below the unit unless the configuration
        /// says otherwise.
        /// </summary>
        private bool _horizontalAlignment = false;
        /// <summary>
        /// Gets or sets the horizontalAlignment, Boolean value to indicate wheter the label should be layout besides or below the unit.
        /// </summary>
        [ConfigXMLField("horizontalAlignment")]
        public bool HorizontalAlignment
        {
            get { return _horizontalAlignment; }
            set { _horizontalAlignment = value; }
        }

        /// <summary>
        /// Holds several constants in one colon-separated string, for example "A:B:C" for three
        /// constants. This class does not split it, so callers must.
        /// </summary>
        private string _constantItemName;
        /// <summary>
        /// Gets or sets the ConstantItemName, which have the constants separated by colons.
        /// </summary>
        [ConfigXMLField("constantItemName")]
        public string ConstantItemName
        {
            get { return _constantItemName; }
            set { _constantItemName = value; }
        }
    }

    /// <summary>
    /// This class stores information of Unit variable of PVAssignment Control only
    /// </summary>
    [Serializable]
    public class PVUnitVariableDefinition : EnumVariableDefinition
    {
        /// <summary>
        /// The type name and the update-on-write behaviour are fixed in the constructor. Every unit
        /// variable starts with both, and configuration applied after construction may still change
        /// them.
        /// </summary>
        public PVUnitVariableDefinition()
        {
            TypeOf = "PVUnitVariable";
            this.UpdateOnWrite = true;
        }
    }

    /// <summary>
    /// This class stores information of Label variable of PVAssignment Control only
    /// </summary>
    [Serializable]
    public class PVLabelVariableDefinition : EnumVariableDefinition
    {
    }

    /// <summary>
    /// This class stores information of Variable of PVAssignment Control only.This variable is not any of Label or Unit variable
    /// </summary>
    [Serializable]
    public class PVVariableDefinition : EnumVariableDefinition
    {
    }
}
