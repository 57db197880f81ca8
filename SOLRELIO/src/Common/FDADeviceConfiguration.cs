/*
 * Answers lookups against a loaded device configuration whose named sections hold item
 * definitions, enumerations, groups and upload/download ordering. Each lookup fetches its section
 * by name and casts the element found, so an absent name or an element of another type comes back
 * as null, an empty string or an empty list. Unit text takes two hops: an item's Unit names a
 * second item definition, which either holds the text itself or names an enumeration that maps
 * numeric codes to labels.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using SOLRELIO.Configuration;
using SOLRELIO.Util;
using System.Linq;

namespace SOLRELIO.Common
{
	public class FDADeviceConfiguration : Configuration.Configuration
	{
		/// <summary>
		/// Section names used by the item and enumeration lookups; each call fetches the section
		/// afresh rather than caching it.
		/// </summary>
		private readonly string _DataItemSection = "variableSection";
		private readonly string _EnumerationSection = "enumerationSection";
		public FDADeviceConfiguration() 
		{
		}

		/// <summary>
		/// Retrieves the list of items to be read or written and their order from the configuration files
		/// </summary>
		/// <returns></returns>
		public List<UpDownItemOrderDefinition> GetUploadItemsOrder()
		{
			Configuration.Section section = GetSection("uploadDownloadOrderSection");

			List<UpDownItemOrderDefinition> upDownOrderList = new List<UpDownItemOrderDefinition>();
			// The typed foreach casts every child, so a child of any other type throws
			// InvalidCastException.
			foreach (UpDownItemOrderDefinition upDownItem in section.Children)
			{
				upDownOrderList.Add(upDownItem);
			}
			// LINQ orderby is stable: entries with UploadOrder 3, 1, 1 come back as the two 1s in
			// their configuration order, then 3.
			var sortedUpDownOrderList = (from upDownItem in upDownOrderList orderby upDownItem.UploadOrder select upDownItem);

			List<UpDownItemOrderDefinition> upItemsOrder = sortedUpDownOrderList.ToList();
			return upItemsOrder;
		}

		public List<UpDownItemOrderDefinition> GetDownloadItemsOrder()
		{
			Configuration.Section section = GetSection("uploadDownloadOrderSection");

			List<UpDownItemOrderDefinition> upDownOrderList = new List<UpDownItemOrderDefinition>();
			foreach (UpDownItemOrderDefinition upDownItem in section.Children)
			{
				upDownOrderList.Add(upDownItem);
			}
			var sortedUpDownOrderList = (from upDownItem in upDownOrderList orderby upDownItem.DownloadOrder select upDownItem);

			List<UpDownItemOrderDefinition> downItemsOrder = sortedUpDownOrderList.ToList<UpDownItemOrderDefinition>();
			return downItemsOrder;
		}

        /// <summary>
        /// Example: item Temp has Unit TempUnit, an enumeration variable whose Enum names Units,
        /// with entries Value 0 Label C and Value 1 Label F; a unitCode of 1 returns F. The result
        /// is empty when there is no unit definition, no enumeration or no matching code.
        /// </summary>
        public string GetUnitText(string itemName, int unitCode)
		{
			Guard.StringNotNullOrEmpty(itemName, "itemName");
			Guard.ArgumentNotNull(unitCode, "unitCode");
			string unitText = string.Empty;

			Configuration.Section dataItemSection = GetSection(_DataItemSection);
			Configuration.Section enumerationSection = GetSection(_EnumerationSection);
            FDAVariableDefinition unitDefinition = GetUnitDefinitionForItem(itemName);
			if (unitDefinition == null)
			{
				return unitText;
			}
			// A FixedUnitVariable holds its unit text directly in Value, so no code lookup
			// happens.
			if (unitDefinition.TypeOf == "FixedUnitVariable")
			{
				unitText = unitDefinition.Value;
			}
			else
			{
				// Any other definition is treated as an enumeration variable; if it is not one, or
				// names no enumeration, the result stays empty.
				EnumVariableDefinition unitEnum = (unitDefinition as EnumVariableDefinition);
				if (unitEnum == null || string.IsNullOrEmpty(unitEnum.Enum))
					return unitText;

				EnumerationDefinition enumeration = GetEnumeration(unitEnum.Enum);
				if (enumeration != null)
				{
					foreach (EnumItemDefinition item in enumeration.Children)
					{
						// Entry values are parsed as integers, so a non-numeric Value throws
						// FormatException out of this method; the first matching entry wins.
						if (Convert.ToInt32(item.Value) == unitCode)
						{
							unitText = item.Label;
							break;
						}
					}
				}
			}

			return unitText;
		}

		public EnumerationDefinition GetEnumeration(string name)
		{
			Configuration.Section enumerationSection = GetSection(_EnumerationSection);

			IConfigurationElement element = enumerationSection.GetElement(name);

			// since name might not have been found the element might be null
			return element as EnumerationDefinition;
		}

		/// <summary>
		/// Unlike GetUnitText, entries are matched by exact string equality, so a value of 01 does
		/// not match an entry whose Value is 1.
		/// </summary>
		public string GetEnumLabel(string itemName, string value)
		{
			string label = string.Empty;
            FDAVariableDefinition dataItem = GetDataItemTag(itemName);
			if (dataItem != null && !string.IsNullOrEmpty(dataItem.Enum))
			{
				EnumerationDefinition enumeration = GetEnumeration(dataItem.Enum);
				if(enumeration != null)
				{
					foreach(EnumItemDefinition item in enumeration.Children)
					{
						if (item.Value == value)
						{
							label = item.Label;
							break;
						}
					}
				}
			}

			return label;
		}

		public ConditionalEnumerationDefinition GetConditionalEnumeration(string name)
		{
			Configuration.Section enumerationSection = GetSection(_EnumerationSection);

			IConfigurationElement element = enumerationSection.GetElement(name);
			if (element == null) return null;
			// since name might not have been found the element might be null
			return element as ConditionalEnumerationDefinition;
		}

		/// <summary>
		/// Return true if a item tag of a given name exists in the configuration
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public bool IsDataItemExists(string name)
		{
			
			// Any exception from the lookup, such as a missing variable section, is asserted in
			// debug builds, logged and reported as false.
			try
			{
				return ( GetDataItemTag( name ) != null );
			}
			catch(Exception ex)
			{
				Debug.Assert( false, ex.Message );
				Log.Error( "Exception Captured in IsDataItemExists", ex);
			}
			return false;
			
		}

		/// <summary>
		/// Retrieves the item definition given the name
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
        public FDAVariableDefinition GetDataItemTag(string name)
		{
			Configuration.Section dataItemSection = GetSection( _DataItemSection );

			IConfigurationElement element = dataItemSection.GetElement(name);
			
			// since name might not have been found the element might be null
            return element as FDAVariableDefinition;
		}

        /// <summary>
        /// The Unit attribute names another entry in the same variable section; only one hop is
        /// followed.
        /// </summary>
        public FDAVariableDefinition GetUnitDefinitionForItem(string name)
		{
            FDAVariableDefinition dataItemDefinition = GetDataItemTag(name);
			if ( dataItemDefinition != null && !string.IsNullOrEmpty(dataItemDefinition.Unit))
			{
				return GetDataItemTag(dataItemDefinition.Unit);
			}
			return null;
		}

		/// <summary>
		/// Returns null when there is no group section, when the name does not resolve to a
		/// GroupDefinition, or when the lookup throws.
		/// </summary>
		public GroupDefinition GetGroup(string name)
		{
            Section groupSection = GetSection("groupSection");
            if( groupSection == null )
                return null;

            GroupDefinition groupDefinition = null;
			try
			{
                groupDefinition = groupSection.GetElement(name) as GroupDefinition;
			}
			catch (Exception ex)
			{
				Debug.Assert(false, ex.Message);
				Log.Error( "Error while loading the Navigation Section " + name, ex);
			}

            return groupDefinition;
		}

		/// <summary>
		/// Gets the validator for an item
		/// </summary>
		/// <param name="name">Name of the item</param>
		/// <returns></returns>
		public List<ValidatorDefinition> GetValidators(string name)
		{
			// Collects up to four validators in the fixed order range, length, format, dynamic
			// range; the list is empty, never null, when the item is unknown or defines none.
			List<ValidatorDefinition> validators = new List<ValidatorDefinition>();

            FDAVariableDefinition dataItemDefinition = GetDataItemTag(name);
			if (dataItemDefinition != null)
			{
				ValidatorDefinition rangeValidator = dataItemDefinition.GetElement("RangeValidator") as ValidatorDefinition;
				if (rangeValidator != null)
					validators.Add(rangeValidator);

				ValidatorDefinition lengthValidator = dataItemDefinition.GetElement("LengthValidator") as ValidatorDefinition;
				if (lengthValidator != null)
					validators.Add(lengthValidator);

				ValidatorDefinition formatValidator = dataItemDefinition.GetElement("FormatValidator") as ValidatorDefinition;
				if (formatValidator != null)
					validators.Add(formatValidator);

				ValidatorDefinition dynamicRangeValidator = dataItemDefinition.GetElement("DynamicRangeValidator") as ValidatorDefinition;
				if (dynamicRangeValidator != null)
					validators.Add(dynamicRangeValidator);
			}
			return validators;
		}
	}
}
