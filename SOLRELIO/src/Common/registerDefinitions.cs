/*
 * Serializable definitions for items placed in a register. BitItemDefinition holds an index, a
 * length, a register name and an untagged Data object, and reports a Size. ByteItemDefinition and
 * IntItemDefinition reuse those fields but scale Size by 8 and by 16. StateItemDefinition
 * separately carries only an integer EnumValue.
 */
#region Using

using SOLRELIO.Configuration;

#endregion

namespace SOLRELIO.Common
{
    [System.Serializable]
    public class BitItemDefinition : ElementDefinition
    {
        private int index;
        private int length;
        private string register;
        private object data ;
        [ConfigXMLField("index")]
        public int Index
        {
	        get { return index;}
	        set { index = value;}
        }
        [ConfigXMLField("length")]
        public int Length
        {
	        get { return length;}
	        set { length = value;}
        }
        [ConfigXMLField("register")]
        public string Register
        {
	        get { return register;}
	        set { register = value;}
        }

        /// <summary>
        /// Unlike Index, Length and Register, Data has no ConfigXMLField tag and may hold any
        /// object, or null.
        /// </summary>
        public object Data
        {
            get { return data; }
            set { data = value; }
        }

        /// <summary>
        /// Base Size equals Length, and subclasses override it. For example, Length 3 gives Size 3
        /// here, 24 for a ByteItemDefinition and 48 for an IntItemDefinition. Length is not
        /// range-checked, so a negative Length gives a negative Size.
        /// </summary>
        public virtual int Size { get { return Length; } }
    }

    [System.Serializable]
    public class StateItemDefinition : ElementDefinition
    {
        #region Variables

        private int enumValue;

        #endregion Variables

        #region [ Properties ]

        [ConfigXMLField("enumValue")]
        public int EnumValue
        {
            get { return enumValue; }
            set { enumValue = value; }
        }

        #endregion Properties
    }

    [System.Serializable]
    public class ByteItemDefinition : BitItemDefinition
    {
        public override int Size
        {
            get
            {
                // Scales Length by 8; Length 2 gives 16.
                return Length * 8;
            } 
        }
    }

    [System.Serializable]
    public class IntItemDefinition : BitItemDefinition
    {
        public override int Size
        {
            get
            {
                // Scales Length by 16; Length 2 gives 32.
                return Length * 16;
            }
        }
    }
}
