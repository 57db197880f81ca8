/*
 * Reads a configuration XML stream and, for each "section" element, builds and registers the
 * handler it names. Process first makes sure this section is registered under its own Name. For
 * each section name not yet present, it loads the type named by the "type" attribute and resolves
 * it through a local container. A failure on one element is logged, and reading goes on.
 */
using System;

using SOLRELIO.Util;

namespace SOLRELIO.Configuration
{
	/// <summary>
	/// Represents the main centralized section
	/// </summary>
	public class ConfigurationSection : Section
	{

		public ConfigurationSection( string name, IConfiguration configuration )
			:base( name, configuration )
		{

		}

		public override void Process( ConfigXmlReader configXmlReader )
		{

			Guard.ArgumentNotNull( configXmlReader, "configXmlReader" );

			const string SectionElement = "section";
			const string NameAttribute = "name";
			const string TypeAttribute = "type";

			while( configXmlReader.Read() ) 
			{

				if( configXmlReader.IsStartElement() && ( configXmlReader.Name == SectionElement ) ) 
				{

					string sectionName = configXmlReader.GetAttribute( NameAttribute );
					string typeName = configXmlReader.GetAttribute( TypeAttribute );

					try 
					{

						Section thisSection = null;

						if ( _Configuration.HasSection( Name ) ) 
						{
							thisSection = _Configuration.GetSection( Name );
						} 
						else 
						{
							thisSection = this;
							_Configuration.AddSection( thisSection );
						}

						// A section name already present is skipped, so the first declaration of a
						// name wins and later duplicates build nothing.
						if( !_Configuration.HasSection( sectionName ) )
						{
							// The container is given the loaded handler type plus the shared
							// configuration and section name to build it from.
							InversionOfControl.CompactContainer localContainer = new InversionOfControl.CompactContainer();
							localContainer.AddComponent( "sectionHandler", typeof(Section), TypeLoader.LoadType( typeName ) );
							localContainer.AddComponentInstance( "configuration", typeof( IConfiguration ), _Configuration );
							localContainer.AddComponentInstance( "name", sectionName );

							Section section= localContainer.Resolve<Section>();
						
							_Configuration.AddSection( section );

						}
					}
					catch( Exception ex )
					{
						// Debug builds also assert. The log entry carries the file and line of the
						// failing element.
						System.Diagnostics.Debug.Assert( false, ex.Message );
						Log.Error("Error while loading configuration section " + sectionName + " on file " + configXmlReader.Filename + " on line " + configXmlReader.LineNumber, ex );
					}
				}
			}
		}
	}
}
