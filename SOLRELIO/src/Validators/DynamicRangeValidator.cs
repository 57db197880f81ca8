/*
 * Checks a value against a range that is chosen at run time from the value of another device
 * variable. InitializeValidator reads the device configuration section named by
 * _DynamicRangeSectionName into two maps of range lists: one keyed by dynamic definition name, the
 * other by condition name. isValid then finds the definition named by dependsOn, gets the
 * governing variable's value from the device, uses that value's text to pick a range by name, and
 * tests the value as a float against that range's minValue and maxValue. Device must be set before
 * InitializeValidator runs, and InitializeValidator must run before isValid; with no section
 * loaded, isValid passes the value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SOLRELIO.Core;
using SOLRELIO.Common;
using SOLRELIO.Validators;
using SOLRELIO.Configuration;
using SOLRELIO.Data;

namespace SOLRELIO.Validators
{
    /// <summary>
    /// Validates the Expering based on the various condiations.
    /// For eg: In case of PDM the range of Proof Pressure variable is based on the various factors
    /// such as device type, sensor fillers and other lab input variable.
    /// </summary>
    public class DynamicRangeValidator : Validator
    {
        #region Data Members
        /// <summary>
        /// Loaded by InitializeValidator; isValid reads definitions from it and treats null as
        /// nothing to check.
        /// </summary>
        private Section _DynamicRangeSection = null;
        /// <summary>
        /// Name of the device configuration section that holds all dynamic range definitions.
        /// </summary>
        private String _DynamicRangeSectionName = "dynamicRangeSection";
        /// <summary>
        /// Range lists of definitions that have a variableName, keyed by definition Name; isValid
        /// looks them up by dependsOn, so that name and dependsOn must match.
        /// </summary>
        private Dictionary<String, List<RangeDefinition>> _DynamicRangeMap = null;
        /// <summary>
        /// Range lists of conditional definitions, keyed by condition Name across all definitions,
        /// so two conditions with the same name share one entry.
        /// </summary>
        private Dictionary<String, List<RangeDefinition>> _ConditionalDynamicRangeMap = null;
        private DynamicRangeValidatorDefinition _DynamicRangeValidatorDefn = null;
        #endregion

        #region Public Properties

        /// <summary>
        /// Definition Property
        /// </summary>
        public override ValidatorDefinition Definition
        {
            set
            {
                // The as cast leaves the field null, rather than throwing, when a definition of
                // another type is given.
                _DynamicRangeValidatorDefn = value as DynamicRangeValidatorDefinition;
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Initialize the Validator by reading the config file.
        /// </summary>
        public override void InitializeValidator()
        {
            // Both maps are rebuilt on each call, so running this again discards earlier entries.
            _DynamicRangeMap = new Dictionary<string, List<RangeDefinition>>();
            _ConditionalDynamicRangeMap = new Dictionary<string, List<RangeDefinition>>();

            // Without a device or its configuration, both maps stay empty.
            if(_Device != null && _Device.FDADeviceConfiguration != null)
            {
                _DynamicRangeSection = _Device.FDADeviceConfiguration.GetSection(_DynamicRangeSectionName);
                foreach(DynamicRangeDefinition dynamicDefn in _DynamicRangeSection.Children)
                {
                    // An empty variableName marks a conditional definition: its children are
                    // conditions, each with its own range list and variable name.
                    if (String.IsNullOrEmpty(dynamicDefn.variableName))
                    {
                        foreach(ConditionDefinition conditionDefn in dynamicDefn.Children)
                        {
                            List<RangeDefinition> conditionalRangeDefns = new List<RangeDefinition>();
                            foreach(IConfigurationElement confgiElement in conditionDefn.Children)
                            {
                                // Every child of a condition must be a RangeDefinition, or this
                                // cast throws.
                                RangeDefinition rangeDefn = (RangeDefinition)confgiElement;
                                conditionalRangeDefns.Add(rangeDefn);
                            }
                            // The first condition read under a name wins; later ones with the same
                            // name are ignored.
                            if (!_ConditionalDynamicRangeMap.ContainsKey(conditionDefn.Name))
                            {
                                _ConditionalDynamicRangeMap[conditionDefn.Name] = conditionalRangeDefns;
                            }
                        }
                    }
                    else
                    { 
                        List<RangeDefinition> rangeDefns = new List<RangeDefinition>();

                        foreach (IConfigurationElement confgiElement in dynamicDefn.Children)
                        {
                            RangeDefinition rangeDefn = (RangeDefinition)confgiElement;
                            rangeDefns.Add(rangeDefn);
                        }


                        // A duplicate definition name keeps the first list read.
                        if (!_DynamicRangeMap.ContainsKey(dynamicDefn.Name))
                        {
                            _DynamicRangeMap[dynamicDefn.Name] = rangeDefns;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Validation method.
        /// </summary>
        /// <returns>Boolean status</returns>
        public override bool isValid(Object value)
        {
            // Starts valid; only a selected range can turn it false.
            bool status = true;

            // A null value, or no device, passes without any checks.
            if (value != null && _Device != null)
            {
                String dependsOn = _DynamicRangeValidatorDefn.dependsOn;
                if (!String.IsNullOrEmpty(dependsOn))
                {
                    if (_DynamicRangeSection != null)
                    {
                        bool isConditionalDynamicRange = false;
                        // The definition is found by dependsOn, which must equal its Name for the
                        // map lookup below to return the same ranges.
                        DynamicRangeDefinition dynamicDefn = _DynamicRangeSection.GetElement(dependsOn) as DynamicRangeDefinition;

                        if (dynamicDefn != null)
                        {
                            String rangeVariableName = dynamicDefn.variableName;
                            String conditionName = String.Empty;

                            // Conditions are tried in order, and the first whose IncludeIf matches
                            // the device feature set supplies both the variable name and the
                            // condition name.
                            if (String.IsNullOrEmpty(rangeVariableName))
                            {
                                isConditionalDynamicRange = true;
                                foreach(ConditionDefinition conditionDefn in dynamicDefn.Children)
                                {
                                    if (_Device.IsFeatureSetMatch(conditionDefn.IncludeIf))
                                    {
                                        rangeVariableName = conditionDefn.variableName;
                                        conditionName = conditionDefn.Name;
                                        break;
                                    }
                                }
                            }

                            object rangeValue = null;
                            // A variable the device already holds is used as it is; otherwise the
                            // value is fetched with a synchronous single-item read, and that
                            // read's diagnostics are not used.
                            IVariable rangeVarialbe = _Device.GetVariable(rangeVariableName);

                            if (rangeVarialbe == null)
                            {

                                ItemCollection items = new ItemCollection();
                                Item requestedItem = new Item(rangeVariableName);
                                items.Add(requestedItem);

                                DiagnosticInfoCollection diagInfoCollection = null;
                                ItemValueResultCollection itemValRetCollection = _Device.ReadSync(new OperationContext(), items, out diagInfoCollection);
                                if (itemValRetCollection != null)
                                {
                                    ItemValueResult itemValResult = itemValRetCollection[rangeVariableName];

                                    if (itemValResult != null)
                                    {
                                        rangeValue = itemValResult.Value;
                                    }
                                }
                            }
                            else
                            {
                                rangeValue = rangeVarialbe.Value;
                            }


                            // When no range value can be obtained, the check passes and the
                            // problem is only logged.
                            if (rangeValue == null)
                            {
                                Log.Error("DynamicRangeValidation Error: Range value for Item " + rangeVariableName + " is NULL. returninig true");
                                return true;
                            }

                            Log.Debug("DynamicRangeValidation Debug: Range value for Item " + rangeVariableName + " : " + rangeValue.ToString());

                            List<RangeDefinition> rangeDefns = null;

                            // When no condition matched, conditionName is empty and the else
                            // branch searches _DynamicRangeMap, which holds no list from a
                            // definition with an empty variableName.
                            if (isConditionalDynamicRange && !String.IsNullOrEmpty(conditionName))
                            {
                                if (_ConditionalDynamicRangeMap != null && _ConditionalDynamicRangeMap.ContainsKey(conditionName))
                                {
                                    rangeDefns = _ConditionalDynamicRangeMap[conditionName];

                                }
                            }
                            else
                            {
                                if(_DynamicRangeMap != null && _DynamicRangeMap.ContainsKey(dependsOn))
                                {
                                    rangeDefns = _DynamicRangeMap[dependsOn];
                                }

                            }

                            if (rangeDefns != null)
                            {
                                // The range is picked by an exact, case-sensitive match of its
                                // Name against the range value's text; for example, a governing
                                // value of 3 selects the range named "3". When no name matches,
                                // the value passes.
                                RangeDefinition selectedRange = rangeDefns.Where(p => String.Equals(p.Name, rangeValue.ToString())).FirstOrDefault();

                                float f;
                                if (selectedRange != null)
                                {

                                    // Once a range is selected, text that does not parse as a
                                    // float fails.
                                    if (float.TryParse(value.ToString(), out f))
                                    {
                                        status = ValueComparer.IsValueWithInRange<float>(Convert.ToSingle(value), selectedRange.minValue, selectedRange.maxValue);
                                    }
                                    else
                                        status = false;
                                    // Returning here skips the final true, which is reached only
                                    // when no range list or no matching name was found.
                                    return status;
                                }
                            }
                        }
                    }

                }
            }
            return status;
        }
        #endregion

    }
}
