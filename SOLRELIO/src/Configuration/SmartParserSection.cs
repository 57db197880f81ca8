/*
 * Builds a tree of configuration elements from one XML section, creating each element's object
 * from the type definitions kept in the "configurationElementTypeSection" section. Process reuses
 * or registers the section and hands the reader to Parse, which walks the nodes and, by element
 * name, adds, refines, removes or inserts from a template. Nesting follows XML depth: each new
 * element records the reader depth, and the parent for the next element is found by climbing from
 * the last created child. Attribute values are copied onto properties marked with
 * ConfigXMLFieldAttribute, and those attribute-to-property lookups are cached per type.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Reflection;

using SOLRELIO.Util;
using InversionOfControl;

namespace SOLRELIO.Configuration
{
	public class SmartParserSection : Section
	{
		#region members

		/// <summary>
		/// Cache from element type to XML attribute name to the property whose
		/// ConfigXMLFieldAttribute carries that name; filled lazily by ExtractElementDefinition and
		/// emptied in Dispose. Only found matches are stored, so an attribute with no matching
		/// property is searched for again on each element.
		/// </summary>
		protected Dictionary<Type, Dictionary<string, PropertyInfo>> _TypePropertyDictionary = new Dictionary<Type, Dictionary<string, PropertyInfo>>();

		#endregion

		#region constructor

		public SmartParserSection(string name, IConfiguration configuration) : base(name, configuration)
		{}

		#endregion

		#region private methods

		/// <summary>
		/// Creates the element object for a typeof key by finding its ElementTypeDefinition and
		/// resolving its TargetType through a fresh CompactContainer under the key "type". Each
		/// failure (no type section, unknown key, wrong entry type, no TargetType, resolve error)
		/// is logged and thrown as Exception, which Parse's per-node catch logs before moving on to
		/// the next node.
		/// </summary>
		private IConfigurationElement CreateElementDefinition(string typeOf)
		{
			Guard.StringNotNullOrEmpty(typeOf, "typeOf");

			IConfigurationElement configurationElement = null;
			Section section = _Configuration.GetSection("configurationElementTypeSection");
			if (null == section)
			{
				Log.Error("could not find configurationElementTypeSection section in the configuration file");
				throw new Exception("Could not find section for type definition for the " + typeOf + " element ");
			}
			if (!section.ContainsElement(typeOf))
			{
				Log.Error("Could not find typeof attribute definition for the " + typeOf + " element ");
				throw new Exception("Could not find type definition for the " + typeOf + " element ");
			}
			ElementTypeDefinition elementTypeDefinition = section.GetElement(typeOf) as ElementTypeDefinition;
			if (null == elementTypeDefinition)
			{
				Log.Error("Could not find element definition for the " + typeOf + " element ");
				throw new Exception("Could not find type definition for the " + typeOf + " element ");
			}
			// TargetType is null when TypeLoader failed while the type section was read; that
			// failure was only logged there, so it is reported here.
			if (null == elementTypeDefinition.TargetType)
			{
				Log.Error("Could not find class definition for the " + typeOf + " element ");
				throw new Exception("Could not find target type definition for the " + typeOf + " element ");
			}

			try
			{
				CompactContainer compactContainer = new CompactContainer();
				compactContainer.AddComponent("type", elementTypeDefinition.TargetType);
				// The object is requested as ElementDefinition, so a TargetType the container
				// cannot supply as that type ends in the catch below.
				configurationElement = compactContainer.Resolve<ElementDefinition>("type");
			}
			catch(Exception ex)
			{
				Debug.Assert(false, ex.Message);
				Log.Error("Error while create instance for " + typeOf + " element ", ex);
				throw new Exception("Could not create type definition for the " + elementTypeDefinition.TargetType);
			}

			return configurationElement;
		}

		/// <summary>
		/// Copies every attribute of the current element onto the matching property: Int32 and
		/// Boolean properties get Convert.ToInt32 or Convert.ToBoolean of the text, any other
		/// property gets the raw string. A conversion failure throws out to Parse, which in the add
		/// and default cases means the element is never placed in the tree. Nothing happens when
		/// the element has no attributes.
		/// </summary>
		private void ExtractElementDefinition(ConfigXmlReader configXmlReader, IConfigurationElement configurationElement)
		{
			Guard.ArgumentNotNull(configXmlReader, "configXmlReader");
			Guard.ArgumentNotNull(configurationElement, "configurationElement");

			ConfigurationElement configElement = configurationElement as ConfigurationElement;
			// Get the type of configuration element
			Type type = configurationElement.GetType();
			// Check if the property information is not there
			if(configXmlReader.MoveToFirstAttribute())
			{
				do
				{
					// The per-type map is created on the first attribute seen for that type.
					if (!_TypePropertyDictionary.ContainsKey(type))
					{
						_TypePropertyDictionary[type] = new Dictionary<string, PropertyInfo>();
					}
					Dictionary<string, PropertyInfo> configXmlPropertyDictionary = _TypePropertyDictionary[type];

					string fieldName = configXmlReader.Name;

					// On a cache miss the first public property whose first
					// ConfigXMLFieldAttribute has this name is stored.
					if (!configXmlPropertyDictionary.ContainsKey(fieldName))
					{
						// find the property
						PropertyInfo[] configPropertiesInfo = type.GetProperties();
						foreach (PropertyInfo p in configPropertiesInfo)
						{
							object[] attributes = p.GetCustomAttributes(typeof(ConfigXMLFieldAttribute), false);
							ConfigXMLFieldAttribute[] xmlfields = attributes as ConfigXMLFieldAttribute[];

							if (null != xmlfields && xmlfields.Length>0)
							{
								if (fieldName == xmlfields[0].Name)
								{
									configXmlPropertyDictionary[fieldName] = p;
									break;
								}
							}
						}
					}
					if (!configXmlPropertyDictionary.ContainsKey(fieldName))
					{
						continue;
					}

					PropertyInfo targetPropertyInfo = configXmlPropertyDictionary[fieldName];
					// If the propertyInfo is null, skip the attribute
					if (null == targetPropertyInfo)
					{
						continue;
					}

					if (targetPropertyInfo.PropertyType.Equals(typeof(System.Int32)))
					{
						int fieldValue = Convert.ToInt32(configXmlReader.Value);
						targetPropertyInfo.SetValue(configurationElement, fieldValue, null);
					}
					else if (targetPropertyInfo.PropertyType.Equals(typeof(System.Boolean)))
					{
						bool fieldValue = Convert.ToBoolean(configXmlReader.Value);
						targetPropertyInfo.SetValue(configurationElement, fieldValue, null);
					}
					else
					{
						targetPropertyInfo.SetValue(configurationElement, configXmlReader.Value, null);
					}

				} while (configXmlReader.MoveToNextAttribute());

				// Puts the reader back on the element node; the default case in Parse reads Name
				// after this call, and without this it would get the last attribute's name.
				configXmlReader.MoveToElement();
			}
		}

		private void ExtractElementDefinition2(ConfigXmlReader configXmlReader, IConfigurationElement configurationElement)
		{
			Guard.ArgumentNotNull(configXmlReader, "configXmlReader");
			Guard.ArgumentNotNull(configurationElement, "configurationElement");

			ConfigurationElement configElement = configurationElement as ConfigurationElement;
			// Get the type of configuration element
			Type type = configurationElement.GetType();

			PropertyInfo[] configPropertiesInfo = type.GetProperties();
			foreach (PropertyInfo p in configPropertiesInfo)
			{
				object[] attributes = p.GetCustomAttributes(typeof(ConfigXMLFieldAttribute), false);
				ConfigXMLFieldAttribute[] xmlfields = attributes as ConfigXMLFieldAttribute[];

				if (null!=xmlfields && xmlfields.Length>0)
				{
					string fieldName = xmlfields[0].Name;				// CONFIG XMLNAME e.g. <add IDSeed="323123"
					string fieldValue = configXmlReader.GetAttribute(fieldName);

					if (!string.IsNullOrEmpty(fieldValue))
					{
						Type propertyType = p.PropertyType;

						if (propertyType.Equals(typeof(System.Int32)))
						{
							int actualValue = Convert.ToInt32(fieldValue);
							p.SetValue(configurationElement, actualValue, null);
						}
						else if (propertyType.Equals(typeof(System.Boolean)))
						{
							bool actualValue = Convert.ToBoolean(fieldValue);
							p.SetValue(configurationElement, actualValue, null);
						}
						else
						{
							p.SetValue(configurationElement, fieldValue, null);
						}
					}
				}
			}
		}

		/// <summary>
		/// Places a child by its flags, checked in this order: InsertAtBeginning, InsertAtEnd,
		/// InsertAfter, InsertBefore, else a plain AddElement. Example with children [A, B, C]:
		/// InsertAfter "B" finds index 1 and inserts at 2, giving [A, B, X, C]; InsertBefore "B"
		/// inserts at 1, giving [A, X, B, C]. A named sibling the parent does not contain falls
		/// through to the next rule.
		/// </summary>
		protected void _AddElementToParent(IConfigurationElement parentConfigurationElement, IConfigurationElement configurationElement)
		{
			int lastIndex = parentConfigurationElement.GetElementCount();

			if (configurationElement.InsertAtBeginning)
			{
				parentConfigurationElement.InsertElement(0,configurationElement);
			}
			else if (configurationElement.InsertAtEnd)
			{
				parentConfigurationElement.InsertElement(parentConfigurationElement.GetElementCount(),configurationElement);
			}
			else
			{
				if ((!string.IsNullOrWhiteSpace(configurationElement.InsertAfter)) && parentConfigurationElement.ContainsElement(configurationElement.InsertAfter))
				{
					IConfigurationElement referenceElement = parentConfigurationElement.GetElement(configurationElement.InsertAfter);
					// If GetElement or IndexOf does not find the sibling, lastIndex keeps the
					// child count from above and the element is appended.
					if (null!=referenceElement)
					{
						int index = parentConfigurationElement.Children.IndexOf(referenceElement);
						if (index >= 0)
						{
							lastIndex = index + 1;
						}
					}
					parentConfigurationElement.InsertElement(lastIndex, configurationElement);
				}
				else if ((!string.IsNullOrWhiteSpace(configurationElement.InsertBefore)) && parentConfigurationElement.ContainsElement(configurationElement.InsertBefore))
				{
					IConfigurationElement referenceElement = parentConfigurationElement.GetElement(configurationElement.InsertBefore);
					if (null!=referenceElement)
					{
						int index = parentConfigurationElement.Children.IndexOf(referenceElement);
						// The element takes the sibling's slot, just before it; when the sibling is
						// not found it goes first.
						lastIndex = (index > 0) ? index : 0;
					}
					parentConfigurationElement.InsertElement(lastIndex, configurationElement);
				}
				else
				{
					parentConfigurationElement.AddElement(configurationElement);
				}
			}
		}

		/// <summary>
		/// Sets Parent on element and, depth first, on every descendant, so each node of an
		/// inserted subtree points to its parent in the tree it was inserted into.
		/// </summary>
		protected void AssignParent(IConfigurationElement parent, IConfigurationElement element)
		{
			// Set Parent as rootconfigurationelement
			element.Parent = parent;
			// Now recursively process the childen
			foreach(IConfigurationElement child in  element.Children)
			{
				AssignParent(element, child);
			}
		}

		/// <summary>
		/// The object returned by ObjectCopier.Clone, not templateElement itself, goes into the
		/// tree, with parents fixed up and the same ordering rules as an added element.
		/// </summary>
		protected void InsertFromTemplate(IConfigurationElement parent, ConfigurationElement templateElement)
		{
			ConfigurationElement c = ObjectCopier.Clone(templateElement);
			AssignParent(parent, c);
			_AddElementToParent(parent, c);
		}

		#endregion

		#region public methods

		/// <summary>
		/// Only start elements are acted on. Each node has its own try, so a bad element is logged
		/// and parsing resumes at the next node; the outer catch only sees failures outside that
		/// inner block, such as in Read.
		/// </summary>
		private void Parse(IConfigurationElement rootConfigurationElement, ConfigXmlReader configXmlReader)
		{
			Guard.ArgumentNotNull(rootConfigurationElement, "rootConfigurationElement");
			Guard.ArgumentNotNull(configXmlReader, "configXmlReader");

			// parent starts at the section root and child stays null until the first element is
			// created or refined.
			IConfigurationElement parent = rootConfigurationElement;
			IConfigurationElement child = null;

			try
			{
				while (configXmlReader.Read())
				{
					try
					{
						if (configXmlReader.IsStartElement())
						{
							string typeOf = configXmlReader.GetAttribute("typeof");
							string name = configXmlReader.GetAttribute("name");
							string elementName = configXmlReader.Name;

							// add, refine and remove all require typeof; the throw is caught by
							// the per-node catch, so only this element is skipped.
							if ((elementName == "add" || elementName == "refine" || elementName == "remove") && string.IsNullOrEmpty(typeOf))
							{
								Log.Error("element " + name +"'s typeof attribute is missing" + string.Format("File : {0} Line {1}", configXmlReader.Filename,configXmlReader.LineNumber));
								throw new Exception("typeof for the element " + name + " is null");
							}
							else
							{
                                // Climbs from the last created or refined element to the first
                                // ancestor whose Depth is below the current element's. Example:
                                // last child at depth 3; a sibling at depth 3 gets the child's
                                // parent at depth 2, a nested element at depth 4 gets the child
                                // itself. Reaching null means the element is no deeper than the
                                // section root.
                                if (child != null)
								{
                                    int depth = configXmlReader.Depth;
									parent = child;
                                    for (; parent != null && parent.Depth >= configXmlReader.Depth; parent = parent.Parent)
											{ 
											}
                                    if (null == parent)
                                    {
                                        Log.Error("Nil Parent object in parsing..");
                                        throw new Exception("Invalid PArsing or XML file ");
                                    }
								}


								switch (configXmlReader.Name)
								{
                                    // insert clones the element named by name from
                                    // "templateSection" under the current parent; it does nothing
                                    // before any element has been created, when the section or
                                    // template is missing, and it leaves child unchanged.
                                    case "insert":
										{
											ConfigurationElement elementDefinition = child as ConfigurationElement;
											if (null != elementDefinition)
											{
												Section configurationSection = _Configuration.GetSection("templateSection");
												if (null != configurationSection)
												{
													ConfigurationElement templateElement = configurationSection.GetElement(name) as ConfigurationElement;
													if (null != templateElement)
													{
														InsertFromTemplate(parent, templateElement);
													}
												}
											}
										}
										break;
									// A duplicate name is only logged; the element is still placed
									// and becomes the parent for deeper nodes.
									case "add":
										{
											child = CreateElementDefinition(typeOf);
											child.Parent = parent;
											child.Depth = configXmlReader.Depth;
											ExtractElementDefinition(configXmlReader, child);
											if (parent.ContainsElement(child.Name))
											{
												Log.Debug("Element " + name + " is already part of configuration but added again in " + configXmlReader.Filename + " at " + configXmlReader.LineNumber);
											}
											_AddElementToParent(parent, child);
											parent = child;
										}
										break;

									case "refine":
										{
											// refine copies attributes over an existing child in
											// place; an unknown name is created as with add but
											// appended with AddElement, ignoring the ordering
											// flags.
											if (parent.ContainsElement(name))
											{
												child = parent.GetElement(name);
												ExtractElementDefinition(configXmlReader, child);
												parent = child;
											}
										else
										{
											Log.Debug("Element " + name + " is not defined before but refined in " + configXmlReader.Filename + " at " + configXmlReader.LineNumber);
											child = CreateElementDefinition(typeOf);
											child.Parent = parent;
											child.Depth = configXmlReader.Depth;
											ExtractElementDefinition(configXmlReader, child);
											parent.AddElement(child);

											// Now assign parent as child
											parent = child;
										}
									}
									break;
								case "remove":
									{
										// Removes by name from the current parent only; a missing
										// name is just logged at debug level.
										if (parent.ContainsElement(name))
										{
											parent.RemoveElement(name);
										}
                            else
                            {
                                Log.Debug("Element " + name + " is not defined before but removed in " + configXmlReader.Filename + " at " + configXmlReader.LineNumber);
                            }
                        }
                        break;
                    // Any other element name is itself the type key, so <foo .../> acts like an
                    // add with typeof foo, and the name is also stored in TypeOf.
                    default:
                        {
											child = CreateElementDefinition(configXmlReader.Name);
											child.Parent = parent;
											child.Depth = configXmlReader.Depth;
											ExtractElementDefinition(configXmlReader, child);
											if (parent.ContainsElement(child.Name))
											{
												Log.Debug("Element " + name + " is already part of configuration but added again in " + configXmlReader.Filename + " at " + configXmlReader.LineNumber);
											}

                            _AddElementToParent(parent, child);
                                            ElementDefinition e = (ElementDefinition)child;
                                            if (null != e)
                                                e.TypeOf = configXmlReader.Name;
											parent = child;
										}
										break;
									}
								}
							}
						}
					catch (Exception ex)
					{
						Debug.Assert(false, ex.Message);
						Log.Error("Error in Reading Config XML:", ex);
					}
				}
			}
			catch (Exception ex)
			{
				Debug.Assert(false, ex.Message);
				Log.Error(string.Format("Parsing {0} on section {1} at line {2}", configXmlReader.Filename, Name, configXmlReader.LineNumber), ex);
			}
		}

		#endregion

		#region overrides

		/// <summary>
		/// When the configuration already has a section of this name, elements are merged into it;
		/// otherwise this instance is registered. Depth comes from the section's element so Parse's
		/// climb stops there, and the extra Read moves past that element before its content is
		/// parsed. Errors are logged and not rethrown.
		/// </summary>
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
			try
			{
				configurationSection.Depth = configXmlReader.Depth;
				configXmlReader.Read();
				Parse(configurationSection, configXmlReader);
			}
			catch (Exception ex)
			{
				Debug.Assert(false, ex.Message);
				Log.Error("Error while parsing section " + Name, ex);
			}
		}

		/// <summary>
		/// Empties each cached property map and then the outer cache and drops its reference;
		/// base.Dispose runs last whatever the flag.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (null != _TypePropertyDictionary)
				{
					Dictionary<Type,Dictionary<string, PropertyInfo>>.Enumerator aTypeEnumerator = _TypePropertyDictionary.GetEnumerator();
					while (aTypeEnumerator.MoveNext())
					{
						Dictionary<string, PropertyInfo> aPropertyDictionary = aTypeEnumerator.Current.Value;

						if (null != aPropertyDictionary)
						{
							Dictionary<string, PropertyInfo>.Enumerator aPropertyEnumerator = aPropertyDictionary.GetEnumerator();

							while(aPropertyEnumerator.MoveNext())
							{
									PropertyInfo propertyInfo = aPropertyEnumerator.Current.Value;
									if (null != propertyInfo)
									{
										propertyInfo = null;
									}
								}
							aPropertyDictionary.Clear();
							aPropertyDictionary = null;
						}
					}
					_TypePropertyDictionary.Clear();
					_TypePropertyDictionary = null;
				}
			}
			base.Dispose(disposing);
		}
		#endregion
	}
}
