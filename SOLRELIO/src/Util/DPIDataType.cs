/*
 * Holds the data type names as string constants whose values equal their own names; the class is
 * abstract and has only constants, so it is used through its type name rather than instantiated.
 */
using System;

namespace SOLRELIO.Util
{
    public abstract class DPIDataType
    {
        public const String Bool = "Bool";
        public const String Byte = "Byte";
        public const String Int16 = "Int16";
        public const String Int24 = "Int24";
        public const String Int32 = "Int32";
        public const String Float = "Float";
        public const String Packed = "Packed";
        public const String String = "String";
        public const String UInt16 = "UInt16";
        public const String UInt32 = "UInt32";
        public const String Date = "Date";
    }
}
