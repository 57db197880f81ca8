/*
 * Declares serializable configuration definitions for tasks, conditions, validators, ranges,
 * errors and totalizer assignment. Each is built on ElementDefinition directly or through
 * ExpressionDefinition, ValidatorDefinition or ControlDefinition. Most add only string or int
 * properties tagged with a ConfigXMLField key and backed by a private field, so every value is
 * stored exactly as assigned, with no parsing, defaulting or cross-checking between properties.
 * Several types add no members at all and rely only on their base class and their type name.
 * ErrorCollection is a plain List of ErrorDefinition with no added behaviour and, unlike the
 * definitions, no Serializable attribute.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Windows;
using SOLRELIO.Common;
using SOLRELIO.Configuration;

namespace SOLRELIO.Common
{
    /// <summary>
    ///     Task Widget defintion
    /// </summary>
    [Serializable]
    public class TaskDefinition : SOLRELIO.Configuration.ElementDefinition
    {
        #region Constructors
        /// <summary>
        ///     Task definition
        /// </summary>
        public TaskDefinition()
        {
        }
        #endregion


        #region Properties

        /// <summary>
        ///     Specifies the Priority of the Widget that has Focus 
        /// </summary>
        [ConfigXMLField("priority")]
        public int Priority { get; set; }
        #endregion
    }

    /// <summary>
    ///     UpDownGroup define the condition for the button to enable and disable
    /// </summary>
    [Serializable]
    public class UpDownGroupDefinition : SOLRELIO.Configuration.ElementDefinition
    {
    } 
    #region Condition Classes

    /// <summary>
    ///    Base class for the expression for Comparison and logical operator definition
    /// </summary>
    [Serializable]
    public class ExpressionDefinition : SOLRELIO.Configuration.ElementDefinition
    {
    }

    /// <summary>
    ///     Comparison expression definition 
    /// </summary>
    [Serializable]
    public class ComparisonExpressionDefinition : ExpressionDefinition
    {
        #region Constructor
        /// <summary>
        ///     Constructor
        /// </summary>
        public ComparisonExpressionDefinition()
        {
        }
        #endregion

        #region Members
        /// <summary>
        /// Typed as object, so the precondition keeps whatever value is assigned (string, number or
        /// other) with no conversion; it is null until set.
        /// </summary>
        private object _preCondition;
        /// <summary>
        /// Null until set; EnumEqualExprDefinition inherits both fields unchanged.
        /// </summary>
        private string _varName;
        #endregion

        #region Properties
        /// <summary>
        ///     Precondition definition value
        /// </summary>
        [ConfigXMLField("preCondition")]
        public object PreCondition
        {
            get
            {
                return _preCondition;
            }
            set
            {
                // Stores the reference as given, with no type check.
                _preCondition = value;
            }
        }

        /// <summary>
        ///     Variable name
        /// </summary>
        [ConfigXMLField("varName")]
        public string VarName
        {
            get
            {
                return _varName;
            }
            // Any string, null included, replaces the previous name.
            set
            {
                _varName = value;
            }
        }
        #endregion
    }

    /// <summary>
    ///     Enum equal expression definition
    /// </summary>
    [Serializable]
    public class EnumEqualExprDefinition : ComparisonExpressionDefinition
    {
    }

    /// <summary>
    ///     Or Expression definition. based on this the 
    ///     logcal operator such as and or can be defined
    /// </summary>
    [Serializable]
    public class OrExprDefinition : ExpressionDefinition
    {
    }

    /// <summary>
    ///     Condition Definition. it holds the Condition element
    ///     for enum group and range
    /// </summary>
    [Serializable]
    public class ConditionDefinition : SOLRELIO.Configuration.ElementDefinition
    {
        #region Members
        /// <summary>
        /// Backs the property variableName, whose lowercase name differs from the PascalCase used
        /// by Code and Classification; callers must use it as spelled.
        /// </summary>
        private string _variableName;
        #endregion
        #region Properties
        /// <summary>
        ///     Variable name
        /// </summary>
        [ConfigXMLField("variableName")]
        public string variableName
        {
            get
            {
                return _variableName;
            }
            set
            {
                // Stores the name exactly as given, with no trimming or case change.
                _variableName = value;
            }
        }
        #endregion
    }

    /// <summary>
    /// Has no members of its own, so it carries only what ElementDefinition provides.
    /// </summary>
    [Serializable]
    public class EnumGroupsDefinition : SOLRELIO.Configuration.ElementDefinition
    {
    }

    [Serializable]
    public class EnumGroupDefinition : SOLRELIO.Configuration.ElementDefinition
    {
        #region Member
        /// <summary>
        /// Kept as raw text from the condition key; nothing in this class parses or evaluates it.
        /// </summary>
        private string _condition;
        #endregion 
        #region Properties
        /// <summary>
        ///     Enum condition. substitue for the static enumeration
        /// </summary>
        [ConfigXMLField("condition")]
        public string Condition
        {
            get
            {
                return _condition;
            }
            set
            {
                // Overwrites the previous condition text without validating it.
                _condition = value;
            }
        }
        #endregion
    }
    #endregion

    #region Validator 

    /// <summary>
    ///     Base class of validator
    /// </summary>
    [Serializable]
    public class ValidatorDefinition : SOLRELIO.Configuration.ElementDefinition
    {
    }

    /// <summary>
    ///     validator for range defintion
    /// </summary>
    [Serializable]
    public class RangeValidatorDefinition : ValidatorDefinition
    {
        #region Members
        /// <summary>
        /// Both bounds are strings, so a value such as "0" or "100" stays text here, and this class
        /// enforces no ordering between min and max; null means not set.
        /// </summary>
        private string _minValue;
        private string _maxValue;
        #endregion
        #region Properties
        /// <summary>
        ///     minvalue
        /// </summary>
        [ConfigXMLField("minValue")]
        public string minValue
        {
            get
            {
                return _minValue;
            }
            set
            {
                // Assigns the value unchanged, so an empty string and null remain distinct values.
                _minValue = value;
            }
        }

        /// <summary>
        ///     maxvalue
        /// </summary>
        [ConfigXMLField("maxValue")]
        public string maxValue
        {
            get
            {
                return _maxValue;
            }
            set
            {
                // Setting maxValue below minValue is accepted, since neither setter looks at the
                // other.
                _maxValue = value;
            }
        }
        #endregion
    }

     /// <summary>
     /// Unlike RangeValidatorDefinition, it has no bounds of its own, only the name held in
     /// dependsOn.
     /// </summary>
     [Serializable]
    public class DynamicRangeValidatorDefinition : ValidatorDefinition
    {

        #region Members
        /// <summary>
        /// Null until set; stored as plain text and not resolved to any object here.
        /// </summary>
        private string _dependsOn;
        #endregion
        #region Properties

        /// <summary>
        ///     depends on
        /// </summary>
        [ConfigXMLField("dependsOn")]
        public string dependsOn
        {
            get
            {
                return _dependsOn;
            }
            set
            {
                // Assigned unchanged; the text is not checked against any existing variable.
                _dependsOn = value;
            }
        }
        #endregion
    }

    /// <summary>
    ///     Length validator definition type
    /// </summary>
    [Serializable]
    public class LengthValidatorDefinition : ValidatorDefinition
    {
        #region Members
        /// <summary>
        /// Lengths are held as strings, so "5" and "05" are different stored values even though
        /// they read as the same number; null means not set.
        /// </summary>
        private string _minLength;
        private string _maxLength;
        #endregion
        #region Properties
        /// <summary>
        ///     minimum length
        /// </summary>
        [ConfigXMLField("minLength")]
        public string minLength
        {
            get
            {
                return _minLength;
            }
            set
            {
                // No conversion to int happens on assignment.
                _minLength = value;
            }
        }

        /// <summary>
        ///     maximum length
        /// </summary>
        [ConfigXMLField("maxLength")]
        public string maxLength
        {
            get
            {
                return _maxLength;
            }
            set
            {
                // Accepts any string, including one that would not parse as a number.
                _maxLength = value;
            }
        }
        #endregion
    }

    /// <summary>
    ///     Format validate definition
    /// </summary>
    [Serializable]
    public class FormatValidatorDefinition : ValidatorDefinition
    {
        #region Members
        /// <summary>
        /// The format text is kept verbatim; this class does not compile or test it.
        /// </summary>
        private string _format;

        #endregion
        #region Properties
        /// <summary>
        ///     Format
        /// </summary>
        [ConfigXMLField("format")]
        public string format
        {
            get
            {
                return _format;
            }
            set
            {
                // Replaces the format text as given.
                _format = value;
            }
        }
        #endregion
    }


    /// <summary>
    ///     Dynamic range definition
    /// </summary>
    [Serializable]
    public class DynamicRangeDefinition : SOLRELIO.Configuration.ElementDefinition
    {
        #region Member
        /// <summary>
        /// Has the same field shape as ConditionDefinition, but the two types share nothing beyond
        /// ElementDefinition.
        /// </summary>
        private string _variableName;
        #endregion

        #region Properties
        /// <summary>
        ///     VariableName
        /// </summary>
        [ConfigXMLField("variableName")]
        public string variableName
        {
            get
            {
                return _variableName;
            }
            set
            {
                // Stores the name as given, null included.
                _variableName = value;
            }
        }
        #endregion
    }

    
    /// <summary>
    ///     Range definition for range Validation
    /// </summary>
    [Serializable]
    public class RangeDefinition : SOLRELIO.Configuration.ElementDefinition
    {
        #region Members
        /// <summary>
        /// Mirrors RangeValidatorDefinition field for field but derives from ElementDefinition
        /// directly, so an "is ValidatorDefinition" test is false for it.
        /// </summary>
        private string _minValue;
        private string _maxValue;
        #endregion

        #region Properties
        /// <summary>
        ///     minvalue
        /// </summary>
        [ConfigXMLField("minValue")]
        public string minValue
        {
            get
            {
                return _minValue;
            }
            set
            {
                _minValue = value;
            }
        }

        /// <summary>
        ///     maxvalue
        /// </summary>
        [ConfigXMLField("maxValue")]
        public string maxValue
        {
            get
            {
                return _maxValue;
            }
            set
            {
                // Accepted without comparing it to minValue.
                _maxValue = value;
            }
        }
        #endregion
    }
    #endregion

    /// <summary>
    /// Has no members; the type adds nothing beyond ElementDefinition.
    /// </summary>
    [Serializable]
    public class CommandStatusDefinition : SOLRELIO.Configuration.ElementDefinition
    {
    }

    /// <summary>
    ///     DPI Error Definition
    /// </summary>
    [Serializable]
    public class ErrorDefinition : SOLRELIO.Configuration.ElementDefinition
    {
        #region Members
        /// <summary>
        /// The numeric codes default to 0 and the two strings to null, so an ErrorDefinition built
        /// with no settings has Code 0 and AppErrorCode 0.
        /// </summary>
        private int _code;
        private string _classification;
        private int _appErrorCode;
        private string _messageID;
        #endregion

        #region Properties

        [ConfigXMLField("code")]
        public int Code
        {
            get { return _code; }
            // Stores any int, negative values included; no range check is made.
            set
            {
                _code = value;
            }
        }

        [ConfigXMLField("classification")]
        public string Classification
        {
            get { return _classification; }
            // Classification is a free string; no set of allowed values is enforced here.
            set { _classification = value; }
        }

        [ConfigXMLField("appErrorCode")]
        public int AppErrorCode
        {
            get { return _appErrorCode; }
            // Kept separate from Code; neither setter reads or changes the other.
            set
            {
                _appErrorCode = value;
            }
        }

        /// <summary>
        /// Unlike Code, it is a string, so non-numeric identifiers are stored as given.
        /// </summary>
        [ConfigXMLField("messageID")]
        public string MessageID
        {
            get { return _messageID; }
            set
            {
                // Assigned as given, null included.
                _messageID = value;
            }
        }
        #endregion
    }

    /// <summary>
    ///     Collection of the error definitions
    /// </summary>
    public class ErrorCollection : List<ErrorDefinition>
    {
    }

    #region Totalizer
    /// <summary>
    ///     Totalizer Assignment definintion
    /// </summary>
    [Serializable]
    public class TotalizerAssignmentDefinition : ControlDefinition
    {
    }
    #endregion
}
