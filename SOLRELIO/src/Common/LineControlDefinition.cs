/*
 * Serializable control definitions for line-style, select, list, label, check box and radio button
 * controls. LineControlDefinition sets TypeOf to "LineControl", and its subclasses run that
 * constructor first. LineLabelDefinition and LineDateDefinition overwrite that value, while
 * LineTextDefinition, GridSpliterDefinition, LineListDefinition and LineListBoxDefinition keep
 * "LineControl". The other classes derive from ControlDefinition, SelectDefinition,
 * ButtonDefinition or StaticTextBlockDefinition. They add only string or bool settings, each
 * tagged with a ConfigXMLField name.
 */
#region Using

using System;
using SOLRELIO.Configuration;


#endregion

namespace SOLRELIO.Common
{
    [Serializable]
    public class LineControlDefinition : ControlDefinition
    {
        public LineControlDefinition()
        {
            TypeOf = "LineControl";
        }
    }

    [Serializable]
    public class LineLabelDefinition : LineControlDefinition
    {
        public LineLabelDefinition()
        {
            ShowUnit = true;
            // Replaces the "LineControl" value that the LineControlDefinition constructor has
            // already assigned.
            TypeOf = "LineLabel";
        }
    }

    [Serializable]
    public class GridSpliterDefinition : LineControlDefinition
    {
        public GridSpliterDefinition()
        {
        }
    }

    [Serializable]
    public class LineDateDefinition : LineControlDefinition
    {
        public LineDateDefinition()
        {
            // Set explicitly to false, so a true value left by any base constructor is cleared for
            // date lines.
            ShowUnit = false;
            TypeOf = "LineDate";
        }
    }

    [Serializable]
    public class LineTextDefinition : LineControlDefinition
    {
        public LineTextDefinition()
        {
            // Only ShowUnit changes here; TypeOf stays "LineControl" from the base constructor.
            ShowUnit = true;
        }
    }

    [Serializable]
    public class SelectDefinition : ControlDefinition
    {
        public SelectDefinition()
        {
        }
    }

    /// <summary>
    /// Derives from SelectDefinition, not LineControlDefinition, so its TypeOf is never set to
    /// "LineControl".
    /// </summary>
    [Serializable]
    public class LineSelectDefinition : SelectDefinition
    {
        /// <summary>
        /// These are kept as plain strings exactly as assigned, with no parsing or checking in this
        /// class.
        /// </summary>
        private string labelMargin;
        private string fontWeight;
        private bool isEditable;
        /// <summary>
        /// Defaults to false until configured; LabelDefinition keeps its own separate flag under
        /// the same "setDefaultValue" name.
        /// </summary>
        private bool _SetDefaultValue = false;

        public LineSelectDefinition()
        {
        }

        [ConfigXMLField("labelMargin")]
        public string LabelMargin
        {
            get { return labelMargin; }
            set { labelMargin = value; }
        }

        [ConfigXMLField("fontWeight")]
        public string FontWeight
        {
            get { return fontWeight; }
            set { fontWeight = value; }
        }

        [ConfigXMLField("isEditable")]
        public bool IsEditable
        {
            get { return isEditable; }
            set { isEditable = value; }
        }
        [ConfigXMLField("setDefaultValue")]
        public bool SetDefaultValue
        {
            get
            {
                return this._SetDefaultValue;
            }
            set
            {
                this._SetDefaultValue = value;
            }
        }

    }
    [Serializable]
    public class LineListDefinition : LineControlDefinition
    {
        public LineListDefinition()
        {
        }
    }
    [Serializable]
    public class LineListBoxDefinition : LineControlDefinition
    {
        public LineListBoxDefinition()
        {
        }
    }

    [Serializable]
    public class ListBoxDefinition : ControlDefinition
    {
        public ListBoxDefinition()
        {
        }
    }

    [Serializable]
    public class ListDefinition : ControlDefinition
    {
        public ListDefinition()
        {
        }
    }

    [Serializable]
    public class LabelDefinition : ControlDefinition
    {
        /// <summary>
        /// Independent of LineSelectDefinition's flag of the same name; also defaults to false.
        /// </summary>
        private bool _SetDefaultValue = false;
        public LabelDefinition()
        {
        }
        [ConfigXMLField("setDefaultValue")]
        public bool SetDefaultValue
        {
            get
            {
                return this._SetDefaultValue;
            }
            set
            {
                this._SetDefaultValue = value;
            }
        }
    }


    [Serializable]
    public class GaugeHeaderDefinition : ControlDefinition
    {
        public GaugeHeaderDefinition()
        {
        }
    }

    [Serializable]
    public class UnitLineTextDefinition : ControlDefinition
    {
        public UnitLineTextDefinition()
        {
        }
    }

    /// <summary>
    /// Definition for Check Box
    /// </summary>
    [Serializable]
    public class CheckBoxDefinition : ControlDefinition
    {
        /// <summary>
        /// Kept as an unparsed string; this class does not interpret the margin format.
        /// </summary>
        private string margin;

        public CheckBoxDefinition()
        {
        }

        [ConfigXMLField("margin")]
        public string Margin
        {
            get { return margin; }

            set { margin = value; }
        }
    }

    [Serializable]
    public class RadioButtonDefinition : ControlDefinition

    {
        /// <summary>
        /// Each value is null until set and is returned unchanged by its property.
        /// </summary>
        private string _ImageSource;
        private string imageMargin;
        private string radiobuttonMargin;

        public RadioButtonDefinition()
        {
        }



        [ConfigXMLField("imageSource")]
        public string ImageSource
        {
            get { return this._ImageSource; }
            set
            {
                this._ImageSource = value;
            }
        }


        [ConfigXMLField("imageMargin")]
        public string ImageMargin
        {
            get { return imageMargin; }
            set { imageMargin = value; }
        }

        [ConfigXMLField("radiobuttonMargin")]
        public string RadiobuttonMargin
        {
            get { return radiobuttonMargin; }

            set { radiobuttonMargin = value; }
        }
    }

    /// <summary>
    /// Definition for File Open Upload Button
    /// </summary>
    [Serializable]
    public class FileOpenControlDefinition : ButtonDefinition
    {
        /// <summary>
        /// Adds nothing to ButtonDefinition; the separate type is its only difference.
        /// </summary>
        public FileOpenControlDefinition()
        {
        }
    }


    [Serializable]
    public class TimerDefinition : StaticTextBlockDefinition
    {
        /// <summary>
        /// A StaticTextBlockDefinition subtype with no members of its own.
        /// </summary>
        public TimerDefinition()
        {
        }
    }

    [Serializable]
    public class PDQControlDefinition : ControlDefinition
    {
        public PDQControlDefinition()
        {
        }
    }
}
