/*
 * Handles a configuration section whose include elements name further files, each loaded through
 * the configuration this section belongs to.
 */
using System.Configuration;
using System.Diagnostics;

using SOLRELIO.Util;

namespace SOLRELIO.Configuration
{
    public class IncludeSection : Section
    {
	    
        #region Constructor
        public IncludeSection(string name, IConfiguration configuration) : base(name, configuration)
	    {
	    }
        #endregion

        #region Override methods
        public override void Process(ConfigXmlReader configXmlReader)
	    {
            Guard.ArgumentNotNull(configXmlReader, "configXmlReader");

            while (configXmlReader.Read())
            {
                // The == test is ordinal and case-sensitive, so only elements named exactly
                // include lead to a load.
                if (configXmlReader.IsStartElement() && configXmlReader.Name == "include")
                {
                    string path = configXmlReader.GetAttribute("path");
                    _Configuration.Load(path);
                }
            }
	    }
        #endregion

    }
}
