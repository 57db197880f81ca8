/*
 * Holds a tree of named sections and fills them from XML files. Callers register sections first;
 * Load then finds a file, reads it whole, and hands each start element named after a registered
 * section to that section's Process method through an inner reader, skipping all others.
 * Directories and names of loaded files are remembered, for resolving later relative names and for
 * loading each file only once per instance.
 */
using System;
using System.IO;
using System.Collections.Specialized;
using System.Diagnostics;
using SOLRELIO.Common;

namespace SOLRELIO.Configuration
{
	public class Configuration : ConfigurationElement, IConfiguration
	{
		/// <summary>
		/// Directories searched for relative file names; Load puts a new file's directory at the
		/// front, so it is tried before older ones.
		/// </summary>
		protected StringCollection _IncludeDirectoryCollection = null;
		/// <summary>
		/// File names already processed; Load returns false for any of them instead of processing
		/// it again.
		/// </summary>
		protected StringCollection _LoadedConfigFilesCollection = null;

		public Configuration()
		{
			_IncludeDirectoryCollection = new StringCollection();
			_LoadedConfigFilesCollection = new StringCollection();
		}

		public bool HasSection(string sectionName)
		{
			return ContainsElement(sectionName);
		}

		public Section GetSection(string sectionName)
		{
			return GetElement(sectionName) as Section;
		}

		public void AddSection(Section section)
		{
			Util.Guard.ArgumentNotNull(section, "section");
			AddElement(section);
		}

		public void RemoveSection(Section section)
		{
			Util.Guard.ArgumentNotNull(section, "section");
			RemoveElement(section as IConfigurationElement);
		}

		public void RemoveSection(string sectionName)
		{
			Util.Guard.StringNotNullOrEmpty(sectionName, "sectionName");
			RemoveElement(sectionName);
		}

		
		/// <summary>
		/// Returns false when the file cannot be found or read, or was already loaded; otherwise
		/// true, even when processing a section threw.
		/// </summary>
		public virtual bool Load(string configurationFilePath)
		{
			// load the configuration from filename
            Log.Debug(" Configuration Load : " + configurationFilePath);
			Util.Guard.StringNotNullOrEmpty(configurationFilePath, "configurationFilePath");

			FileInfo configInfo = new FileInfo(configurationFilePath);
			
			// add the file path to the include file list to be searched for include file(s)
			StringCollection locationCollection = new StringCollection();
			// FileInfo resolves a bare name against the current directory, which is then inserted
			// at the front unless already listed.
			if (!_IncludeDirectoryCollection.Contains(configInfo.DirectoryName))
				_IncludeDirectoryCollection.Insert( 0, configInfo.DirectoryName );
			
			configInfo = null; 
			
			
			// SOLRELIO attachment has to be searched
			if(configurationFilePath.Contains(@"\") || configurationFilePath.Contains(@"/") )
			locationCollection.Add(configurationFilePath);

            // Each include directory is joined to the given path with a backslash; with include
            // directories cfg and app, main.xml is tried as cfg\main.xml, then app\main.xml.
            foreach (string path in _IncludeDirectoryCollection)
			{
				locationCollection.Add(path + @"\" + configurationFilePath);
			}
			

			ConfigXmlReader xmlReader = null;
			// find the configuration file path
			string fileName = String.Empty;
			// The first candidate that exists wins; a path given with a separator is tried before
			// the include directories.
			foreach (string location in locationCollection)
			{
				if (File.Exists(location))
				{
					fileName = location;
					break;
				}
			}
			
			if (String.IsNullOrEmpty(fileName))
			{
				Log.Error("Could not find configuration file " + configurationFilePath);
				return false;
			}
			try
			{
				using (StreamReader configFile = new StreamReader(fileName))
				{//restore actual file name
					// The reader is built from the whole file text plus the resolved path, so the
					// stream can close before parsing starts.
					xmlReader = new ConfigXmlReader(configFile.ReadToEnd(),fileName, 0); 
					configFile.Close();
                    Log.Debug(" Configuration Load : Loaded the file : " + fileName);
				}
			}
			catch (FileNotFoundException ex)
			{
				Debug.Assert(false, ex.Message);
				Log.Error("Could not find configuration file " + fileName, ex);
			}
			catch (Exception ex)
			{
				Debug.Assert(false, ex.Message);
				Log.Error("Error while loading configuration file " + fileName, ex);
			}
			

			// A read failure was only logged above, leaving the reader null, which ends the load
			// here.
			if (xmlReader == null) 
			{
				Log.Error("Could not find configuration file " + configurationFilePath);
				return false;
			}


			// make sure the config sections section exist
			if (!HasSection("configSections"))
			{
				// Registering configSections before the loop means a configSections element in the
				// file is dispatched like any registered section.
				ConfigurationSection configSection = new ConfigurationSection("configSections", this);
				AddSection(configSection);
			}

			// The duplicate check runs only after the file has been read, comparing against the
			// reader's Filename.
			if (_LoadedConfigFilesCollection.Contains(xmlReader.Filename))
			{
				Log.Debug("The configuration file " + xmlReader.Filename + " is already loaded ");
				return false;
			}


			try
			{
				// process the configuration file
				while (xmlReader.Read()) 
				{
					if (xmlReader.IsStartElement()) 
					{
						if (HasSection(xmlReader.Name)) 
						{
							Section section = GetSection(xmlReader.Name);
							// get the configuration reader for the section
							using (ConfigXmlReader configSectionReader = xmlReader.GetInnerXmlConfigReader())
							{
								if (configSectionReader != null)
								{
									// process the section
									section.Process(configSectionReader);
									
									configSectionReader.Close();
								}
							}
						}
						// Other sections are ignored. We are just care about our framework registered sections
					}
				}
			}
			catch (Exception ex)
			{
				// An error part way through is logged, and the file is still recorded as loaded
				// below.
				Debug.Assert(false, ex.Message);
				Log.Error("Failed to load device application configuration file" + xmlReader.Filename, ex);
			}

			_LoadedConfigFilesCollection.Add(xmlReader.Filename);
			xmlReader.Dispose();
			xmlReader = null;
			Log.Debug(" Exiting Configuration Load for " + configurationFilePath);
			return true;
		}


		/// <summary>
		/// Returns null when typeSection is missing, asserting in debug builds, or has no entry for
		/// the name.
		/// </summary>
		public Type GetConfigElementType(string elementName)
		{
			Util.Guard.StringNotNullOrEmpty(elementName, "elementName");
			Type type = null;
			
			Section section = GetSection("typeSection");
			if( section == null)
			{
				Debug.Assert( false, elementName + "Not found");
				return type;
			}

			if( section.ContainsElement(elementName) )
			{
			    TypeDefinition t = section.GetElement(elementName) as TypeDefinition;
				type = t.ObjectType;

			}
			return type;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (_IncludeDirectoryCollection != null)
				{
					_IncludeDirectoryCollection.Clear();
					_IncludeDirectoryCollection = null;
				}
				if (_LoadedConfigFilesCollection != null)
				{
					_LoadedConfigFilesCollection.Clear();
					_LoadedConfigFilesCollection = null;
				}
			}
			

			base.Dispose(disposing);
		}




	}
}
