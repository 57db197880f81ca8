/*
 * Builds a chain of serializable data item definitions in which FDADataItemDefinition adds an
 * access type to VariableDefinition and each subclass constructor adjusts inherited settings.
 * Because base constructors run first, the subclass value for TypeOf or UpdateOnWrite is the one
 * that stays.
 */
using System;
using System.Windows.Controls;
using SOLRELIO.Common;
using SOLRELIO.Client;
using SOLRELIO.Configuration;

namespace SOLRELIO.Common
{
    /// <summary>
    ///     Base FDA data item defintion
    /// </summary>
    [Serializable]
    public class FDADataItemDefinition : VariableDefinition
    {

        #region Members
        /// <summary>
        /// Holds the enum's default value until set; the AccessType property carries no
        /// ConfigXMLField key.
        /// </summary>
        private AccessType accessType;
        #endregion

        #region Properties
        public AccessType AccessType
        {
            get
            {
                return this.accessType;
            }
            set
            {
                this.accessType = value;
            }
        }
        #endregion
    }

    /// <summary>
    ///     Enum data item defintion
    /// </summary>
    [Serializable]
    public class EnumDataItemDefinition : FDADataItemDefinition
    {
    }

    /// <summary>
    ///     Unit data item defintion
    /// </summary>
    [Serializable]
    public class UnitDataItemDefinition : EnumDataItemDefinition
    {
        #region Contructors
        public UnitDataItemDefinition()
        {
            // Also runs for every unit subclass, so totalizer and special viscosity items start
            // with UpdateOnWrite set to true.
            this.UpdateOnWrite = true;
        }
        #endregion
    }

    /// <summary>
    ///     Totalizer data item defintion
    /// </summary>
    [Serializable]
    public class TotalizerUnitDataItemDefinition : UnitDataItemDefinition
    {

        #region Constructors
        public TotalizerUnitDataItemDefinition()
        {
            this.TypeOf = "TotalizerUnitVariable";
        }
        #endregion
    }

    /// <summary>
    ///     Special Viscosity Unit data item defintion
    /// </summary>
    [Serializable]
    public class SpecialViscosityUnitDataItemDefinition : UnitDataItemDefinition
    {

        #region Constructors
        public SpecialViscosityUnitDataItemDefinition()
        {
            this.TypeOf = "SpecialViscosityUnitDataItem";
            // UnitDataItemDefinition's constructor has already set this to true, so the value is
            // unchanged here.
            this.UpdateOnWrite = true;
        }
        #endregion
    }
}
