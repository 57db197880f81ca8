using System;

using SOLRELIO.Configuration;

namespace SOLRELIO.Common
{
    /// <summary>
    /// This class stores all DPI specific information of ComboBox control defined in ConfigDb
    /// </summary>
    [Serializable]
    public class WaveComboBoxDefinition : WaveControlDefinition
    {
    }

    /// <summary>
    /// This class stores all DPI specific information of ListBox control defined in ConfigDb
    /// </summary>
    [Serializable]
    public class WaveListBoxDefinition : WaveControlDefinition
    {
    }

    /// <summary>
    /// This class stores all DPI specific information of OptionSet control defined in ConfigDb
    /// </summary>
    [Serializable]
    public class WaveOptionSetDefinition : WaveControlDefinition
    {
    }

    /// <summary>
    /// This class stores all DPI specific information of CheckBox control defined in ConfigDb
    /// </summary>
    [Serializable]
    public class WaveCheckBoxDefinition : WaveControlDefinition
    {
        /// <summary>
        /// The bool alone cannot tell an explicit false from an absent attribute, because both
        /// leave it false. The setter therefore also raises isChecked.
        /// </summary>
        private bool _checked;
        /// <summary>
        /// Gets or sets the checked value constant which is mentioned in the config  database.
        /// </summary>
        [ConfigXMLField("checked")]
        public bool Checked
        {
            get { return _checked; }
            // Any assignment, including false, marks the value as supplied. Setting Checked in
            // code therefore makes it look configured too.
            set { _checked = value;
                  isChecked = true;
            }
        }
        /// <summary>
        /// indication for the checked value
        /// </summary>
        public bool isChecked = false;
    }

    
    /// <summary>
    /// This class stores all DPI specific information of Image control defined in ConfigDb
    /// </summary>
    [Serializable]
    public class WaveImageDefinition : WaveControlDefinition
    {
        /// <summary>
        /// The true and false image names are independent. Either may stay null when its attribute
        /// is absent, so readers should expect null.
        /// </summary>
        private string _trueImage;
        /// <summary>
        /// Gets or sets the trueImage value constant which is mentioned in the config  database.
        /// </summary>
        [ConfigXMLField("onTrueImage")]
        public string TrueImage
        {
            get { return _trueImage; }
            set { _trueImage = value; }
        }

        private string _falseImage;
        /// <summary>
        /// Gets or sets the falseImage value constant which is mentioned in the config  database.
        /// </summary>
        [ConfigXMLField("onFalseImage")]
        public string FalseImage
        {
            get { return _falseImage; }
            set { _falseImage = value; }
        }
    }

    /// <summary>
    /// This class stores all DPI specific information of ImageOverTextControl defined in ConfigDb
    /// </summary>
    [Serializable]
    public class WaveImageOverTextControlDefinition : WaveControlDefinition
    {
        /// <summary>
        /// This class repeats the TrueImage and FalseImage XML names used by WaveImageDefinition,
        /// but it derives from WaveControlDefinition, not from WaveImageDefinition. A change to one
        /// class does not reach the other.
        /// </summary>
        private string _trueImage;
        /// <summary>
        /// Gets or sets the trueImage value constant which is mentioned in the config  database.
        /// </summary>
        [ConfigXMLField("onTrueImage")]
        public string TrueImage
        {
            get { return _trueImage; }
            set { _trueImage = value; }
        }

        private string _truePrefixImage;
        /// <summary>
        /// Gets or sets the truePrefix value constant which is mentioned in the config  database.
        /// </summary>
        [ConfigXMLField("onTruePrefixImage")]
        public string TruePrefixImage
        {
            get { return _truePrefixImage; }
            set { _truePrefixImage = value; }
        }

        /// <summary>
        /// The property and XML name use the spelling "Sufix". Renaming either one breaks the match
        /// with configuration entries that already use this spelling.
        /// </summary>
        private string _trueSufixImage;
        /// <summary>
        /// Gets or sets the trueSufixImage value constant which is mentioned in the config  database.
        /// </summary>
        [ConfigXMLField("onTrueSufixImage")]
        public string TrueSufixImage
        {
            get { return _trueSufixImage; }
            set { _trueSufixImage = value; }
        }

        private string _falseImage;
        /// <summary>
        /// Gets or sets the falseImage value constant which is mentioned in the config  database.
        /// </summary>
        [ConfigXMLField("onFalseImage")]
        public string FalseImage
        {
            get { return _falseImage; }
            set { _falseImage = value; }
        }

        private string _falsePrefixImage;
        /// <summary>
        /// Gets or sets the falsePrefix value constant which is mentioned in the config  database.
        /// </summary>
        [ConfigXMLField("onFalsePrefixImage")]
        public string FalsePrefixImage
        {
            get { return _falsePrefixImage; }
            set { _falsePrefixImage = value; }
        }

        private string _falseSufixImage;
        /// <summary>
        /// Gets or sets the falseSufixImage value constant which is mentioned in the config  database.
        /// </summary>
        [ConfigXMLField("onFalseSufixImage")]
        public string FalseSufixImage
        {
            get { return _falseSufixImage; }
            set { _falseSufixImage = value; }
        }

        /// <summary>
        /// The labels pair with the images by state. The false label goes with the false images and
        /// the true label with the true images.
        /// </summary>
        private string _falseLabel;
        /// <summary>
        /// Gets or sets the falseLabel value constant which is mentioned in the config  database.
        /// </summary>
        [ConfigXMLField("onFalseLabel")]
        public string FalseLabel
        {
            get { return _falseLabel; }
            set { _falseLabel = value; }
        }

        private string _trueLabel;
        /// <summary>
        /// Gets or sets the trueLabel value constant which is mentioned in the config  database.
        /// </summary>
        [ConfigXMLField("onTrueLabel")]
        public string TrueLabel
        {
            get { return _trueLabel; }
            set { _trueLabel = value; }
        }
    }
}
