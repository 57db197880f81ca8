using System;
using System.Linq;
using SOLRELIO.Common;
using System.Diagnostics;

namespace SOLRELIO.Localization
{
    /// <summary>
    /// Convert legacy variable value.
    /// </summary>
    public static class SystemLanguageConvertor
    {
        /// <summary>
        /// Convert value from obj to equivalent native type based from variable definition data type.
        /// This API is used by legacy and URM, do not modify.
        /// </summary>
        /// <param name="itemDefinition">Variable definition.</param>
        /// <param name="sourceData">Source data object.</param>
        /// <param name="value">Output value.</param>
        /// <returns>Return <code>true</code> if successful else return <code>false</code>.</returns>
        public static bool ConvertValueToNativeType(VariableDefinition itemDefinition, object sourceData, out object value)
        {
            return ConvertValueToNativeType(itemDefinition.DataType, sourceData, out value);
        }

        /// <summary>
        /// Convert value from obj to equivalent native type based from <paramref name="dataType"/>.
        /// This API is used by legacy and URM, do not modify.
        /// </summary>
        /// <param name="dataType">Data type in String.</param>
        /// <param name="sourceData">Source data object.</param>
        /// <param name="value">Output value.</param>
        /// <returns>Return <code>true</code> if successful else return <code>false</code>.</returns>
        public static bool ConvertValueToNativeType(string dataType, object sourceData, out object value)
        {
            // Status only becomes false on a failed int parse or an exception. An unsupported type
            // still returns true with the value unchanged.
            bool status = true;
            // The output starts as the source, so date types and unknown types pass through
            // unconverted.
            value = sourceData;
            try
            {
                // Type names are matched case-insensitively. A null dataType throws inside the try
                // and yields false.
                switch (dataType.ToLowerInvariant())
                {
                    case "bool":
                        // Besides True and False, the text "1" gives true and "0" gives false.
                        if (sourceData.ToString() == "1") value = true;
                        else if (sourceData.ToString() == "0") value = false;
                        else value = Convert.ToBoolean(sourceData);
                        break;
                    case "byte":
                        value = Convert.ToByte(sourceData);
                        break;
                    case "int32":
                    case "int":
                        int i;
                        // TryParse is used so that bad text yields false without an exception. For
                        // example, "12" gives 12 and "1.5" gives false.
                        if (int.TryParse(sourceData.ToString(), out i)) value = i;
                        else status = false;
                        break;
                    case "float":
                        value = Convert.ToSingle(sourceData);
                        break;
                    case "uint32":
                        value = Convert.ToUInt32(sourceData);
                        break;
                    case "int16":
                        value = Convert.ToInt16(sourceData);
                        break;
                    case "uint16":
                        value = Convert.ToUInt16(sourceData);
                        break;
                    case "string":
                        value = Convert.ToString(sourceData);
                        break;
                    case "double":
                        value = Convert.ToDouble(sourceData);
                        break;
                    case "int64":
                        value = Convert.ToInt64(sourceData);
                        break;
                    case "uint64":
                        value = Convert.ToUInt64(sourceData);
                        break;
                    case "datetime":
                    case "date":
                        value = sourceData;
                        break;
                    // int8 is widened to Int32, so callers receive an int.
                    case "int8":
                        value = Convert.ToInt32(sourceData);
                        break;
                    default:
                        // Alert dev about the new type.	
                        Debug.Assert(false);
                        Log.Error(String.Format("Data type {0} not supported to convert the data", dataType));
                        break;
                }
            }
            catch (Exception ex)
            {
                // Alert dev about the exception.
                Debug.Assert(false, ex.Message);
                status = false;
                Log.Error(String.Format("Exception occurred while converting data, type = {0}", dataType), ex);
            }
            return status;
        }
    }
}
