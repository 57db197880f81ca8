/*
 * Loads type definitions: each add element with typeof="type" becomes an ElementTypeDefinition
 * whose marked properties come from the element's attributes and whose TargetType is loaded
 * through TypeLoader. Process reuses the configuration's section of this name or registers this
 * one, then ProcessDataItems hangs each definition under the nearest earlier node with a lower XML
 * depth. SmartParserSection later looks these definitions up by name in the
 * "configurationElementTypeSection" section to create elements.
 */
using System;
using System.Diagnostics;
using System.Reflection;

using SOLRELIO.Util;

namespace SOLRELIO.Configuration
{
    public class ConfigurationElementTypeSection : Section
	{
		#region constructor

		public ConfigurationElementTypeSection(string name, IConfiguration configuration) : base(name, configuration)
		{

		}

		#endregion

		#region private methods

		/// <summary>
		/// Reads to the end of the reader; only add start elements are acted on, and every other
		/// node is passed over.
		/// </summary>
		private void ProcessDataItems(IConfigurationElement parentConfigElement, ConfigXmlReader configXmlReader)
		{
			Guard.ArgumentNotNull(parentConfigElement, "parentConfigElement");
			Guard.ArgumentNotNull(configXmlReader, "configXmlReader");

			while (configXmlReader.Read())
			{
				if(configXmlReader.IsStartElement())
				{
					if (configXmlReader.Name == "add")
					{
						string typeOf =  configXmlReader.GetAttribute("typeof");
						ElementTypeDefinition elementTypeDefinition = null;

						// Any typeof other than "type" is skipped and processing continues
						// with the next element.
						switch(typeOf)
						{
							case "type":
								elementTypeDefinition = new ElementTypeDefinition();
								break;

							default:
								Debug.Assert(false, "Invalid type for property");
								continue;
						}

						elementTypeDefinition.Parent = parentConfigElement;
						Type type = elementTypeDefinition.GetType();
						PropertyInfo[] configPropertiesInfo = type.GetProperties();
						foreach(PropertyInfo p in configPropertiesInfo)
						{
							object[] attributes = p.GetCustomAttributes(typeof(ConfigXMLFieldAttribute), false);
							ConfigXMLFieldAttribute[] xmlfields = attributes as ConfigXMLFieldAttribute[];

							if (null!=xmlfields && xmlfields.Length>0)
							{
								string fieldName = xmlfields[0].Name;				// CONFIG XMLNAME e.g. <add IDSeed="323123"
								string fieldValue = configXmlReader.GetAttribute(fieldName);

								// A missing or empty attribute leaves the property at its default;
								// values are always assigned as strings.
								if(!string.IsNullOrEmpty(fieldValue))
									p.SetValue(elementTypeDefinition, fieldValue, null);
							}
						}
						// Before we add it to tree, we need to load the type
						try
						{
							// A load failure is only logged; the definition is still added with no
							// type assigned here, and is rejected later when an element of that
							// type is created.
							elementTypeDefinition.TargetType = TypeLoader.LoadType(elementTypeDefinition.Type);
						}
						catch(Exception ex)
						{
							Debug.Assert(false, ex.Message);
							Log.Error("Error while loading the type " + elementTypeDefinition.Type, ex);
						}
						elementTypeDefinition.Depth = configXmlReader.Depth;

						// Climbs to the nearest ancestor shallower than this element; the
						// section's own Depth, set in Process, stops the climb at the section.
						for (; parentConfigElement != null && (parentConfigElement.Depth >= elementTypeDefinition.Depth); parentConfigElement = parentConfigElement.Parent)
						{ 
						}
						// A later definition with the same name replaces the earlier one.
						if (parentConfigElement.ContainsElement(elementTypeDefinition.Name))
						{
							parentConfigElement.RemoveElement(elementTypeDefinition.Name);
						}
						parentConfigElement.AddElement(elementTypeDefinition);
						// The new definition becomes the starting point of the next climb, so a
						// deeper add nests under it.
						parentConfigElement = elementTypeDefinition;
					}
				}
			}
		}

		#endregion

		#region overrides

		public override void Process(ConfigXmlReader configXmlReader)
		{
			Guard.ArgumentNotNull(configXmlReader, "configXmlReader");

			Section configurationSection = null;

			if (_Configuration.HasSection(Name))
			{
				configurationSection = _Configuration.GetSection(Name);
			}
			else
			{
				configurationSection = this;
				_Configuration.AddSection(configurationSection);
			}

			configurationSection.Depth = configXmlReader.Depth;
			ProcessDataItems(configurationSection, configXmlReader);
		}

		#endregion
	}
}
