/*
 * Loads localized text for one culture from an XML language file found through the package, and
 * caches it in a map keyed by text ID. Setting LanguageChange raises LanguageChanged, and the
 * handler the constructor subscribes clears the map and loads the new culture. If that load fails
 * it loads en-US instead. Each text is tidied on load: list tags are split onto their own lines,
 * paragraph and list tags are removed, and list items become bullets. GetString returns the cached
 * text, or the lookup key itself when no entry exists.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using SOLRELIO.Core;

namespace SOLRELIO.Localization
{
    public class ResourceProvider : IResourceProvider, IDisposable, IResourceProviderCulture
    {
        #region Fields and Properties
        /// <summary>
        /// Last value given to LanguageChange. It can differ from _CurrentCulture after an en-US
        /// fallback.
        /// </summary>
        protected string _LanguageChange = string.Empty;
        /// <summary>
        /// Culture actually loaded, which becomes "en-US" when the requested one fails.
        /// </summary>
        protected string _CurrentCulture = string.Empty;
        protected string _ResourceFile = null;
        /// <summary>
        /// Two spaces placed after each bullet character that replaces an &lt;li&gt; tag.
        /// </summary>
        private const string SPACE = "  ";

        private Dictionary<string, string> _StringMap = null;
        private Dictionary<string, string> _ReplaceMap = null;
        private IDPIPackage _Package = null;
   
        private LanguageChangedDelegate _LanguageChanged = null;
        
        /// <summary>
        /// The setter raises LanguageChanged even when the value is unchanged, so every assignment
        /// reloads the strings.
        /// </summary>
        public String LanguageChange { 
            get{
                return _LanguageChange;
            }
            set 
            { 
                _LanguageChange = value;
                OnLanguageChanged(value);
            }
        }

        public IDPIPackage Package
        {
            get
            {
                return _Package;
            }
            set
            {
                _Package = value;
            }
        }
        #endregion
        #region Methods
        public event LanguageChangedDelegate LanguageChanged
        {
            add
            {
                _LanguageChanged += value;
            }

            remove
            {
                _LanguageChanged -= value;
            }
        }

        /// <summary>
        /// Calling this directly reloads strings through the handler but leaves LanguageChange
        /// unchanged.
        /// </summary>
        public void OnLanguageChanged(string culture)
        {
            if (_LanguageChanged != null)
                _LanguageChanged(culture);
        }
        #endregion

        #region Construction
        /// <summary>
        /// The replace map lists each tag in upper and lower case because string.Replace is
        /// case-sensitive.
        /// </summary>
        public ResourceProvider()
        {           
            _StringMap = new Dictionary<string, string>();
            _ReplaceMap = new Dictionary<string, string> ();
            LanguageChanged += ResourceProvider_LanguageChanged;
               
            
            _ReplaceMap["<P>"] = string.Empty;
            _ReplaceMap["<p>"] = string.Empty;
            _ReplaceMap["</P>"] = string.Empty;
            _ReplaceMap["</p>"] = string.Empty;
            _ReplaceMap ["<ul>"] = string.Empty;
            _ReplaceMap["<UL>"] = string.Empty;
            _ReplaceMap ["</ul>"] = string.Empty;
            _ReplaceMap["</UL>"] = string.Empty;
            _ReplaceMap["<ol>"] = string.Empty;
            _ReplaceMap["<OL>"] = string.Empty;
            _ReplaceMap["</ol>"] = string.Empty;
            _ReplaceMap["</OL>"] = string.Empty;
            _ReplaceMap ["<li>"] = "•"+SPACE;
            _ReplaceMap["<LI>"] = "•"+SPACE;
            _ReplaceMap ["</li>"] = string.Empty;
            _ReplaceMap["</LI>"] = string.Empty;
        }

        /// <summary>
        /// Clears cached strings so no text from the previous culture survives the reload.
        /// </summary>
        void ResourceProvider_LanguageChanged(string culture)
        {
            _StringMap.Clear();
            SetCurrentUICulture(culture);
        }
        #endregion

        /// <summary>
        /// Blank keys give an empty string. After Dispose the map is null and every key comes back
        /// unchanged.
        /// </summary>
        public string GetString(string lookupString)
        {
            if(string.IsNullOrWhiteSpace(lookupString))
            {
                return string.Empty;
            }
            else if(_StringMap==null)
            {
                return lookupString;
            }
            else if(_StringMap.ContainsKey(lookupString))
            {
                return _StringMap[lookupString];
            }
            else
            {
                // Only keys containing "res_" or "dnt_" log a missing translation. Other unknown
                // text passes through without a log entry.
                if(lookupString.Contains("res_") || lookupString.Contains("dnt_") )
                {
                    Log.Error("Localized string not found for label : "+lookupString);                    
                }
                return lookupString;
            }
            
        }

        /// <summary>
        /// The map must be cleared first because Load skips IDs already present, so stale entries
        /// would never be replaced.
        /// </summary>
        public void SetCurrentUICulture(string culture)
        {
            _StringMap.Clear();
            LoadResourceFile(culture);
        }

        /// <summary>
        /// If the requested culture fails to load, the code falls back to en-US. The map is not
        /// cleared between the two, so entries the failed load added stay in place.
        /// </summary>
        private void LoadResourceFile(string culture)
        {
            if(!string.IsNullOrEmpty(culture))
            {
                _CurrentCulture = culture;
                // For culture "fr-FR" this asks the package for
                // "Languages/fr-FR/Application.lang". _Package must be set before any culture is
                // loaded.
                _ResourceFile = _Package.GetFileAbsoultePath("Languages/" + culture + "/Application.lang");
                if(!Load(_ResourceFile))
                {
                    System.Diagnostics.Debug.Assert(false, "Failed to load language, code = " + _CurrentCulture);
                    _CurrentCulture = "en-US";
                    _ResourceFile = _Package.GetFileAbsoultePath("Languages/" + _CurrentCulture + "/Application.lang");
                    Load(_ResourceFile);
                }
            }
            else
            {
 // With no culture the map stays as the caller left it, which is empty after SetCurrentUICulture,
 // so GetString returns keys unchanged.
 System.Diagnostics.Debug.Assert(false, "No culture information is available");
            }
        }

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Unsubscribes the reload handler and drops both maps. After this GetString returns its
        /// input unchanged.
        /// </summary>
        public virtual void Dispose(bool disposable)
        {
            if (disposable)
            {
                LanguageChanged -= ResourceProvider_LanguageChanged;
                if (_StringMap != null)
                {
                    _StringMap.Clear();
                    _StringMap = null;
                }
                if (_ReplaceMap != null)
                {
                    _ReplaceMap.Clear();
                    _ReplaceMap = null;
                }
                if (_Package != null)
                {
                    _Package = null;
                }
            }
            // Runs whether or not disposable is true.
            System.GC.Collect();
            
        }

		/// <summary>
		/// Order matters here: upper-case tags are lowered first, then every list tag gets its own
		/// line, then blank lines are dropped.
		/// </summary>
		private string HtmlTidy(string text)
		{
      text = text.Replace ("<UL>", "<ul>");
      text = text.Replace ("</UL>", "</ul>");
      // Ordered list tags are turned into <ul>, so both list kinds are tidied the same way and the
      // replace map later removes them.
      text = text.Replace ("<OL>", "<ul>");
      text = text.Replace ("</OL>", "</ul>");
      text = text.Replace ("<LI>", "<li>");
      text = text.Replace ("</LI>", "</li>");
      // Puts every list tag on its own line. "<ul><li>a</li></ul>" becomes
      // "\r\n<ul>\r\n<li>a</li>\r\n</ul>\r\n", and the blank first line is then dropped.
      text = text.Replace ("<ul>", "\r\n<ul>");
      text = text.Replace ("</ul>", "</ul>\r\n");
      text = text.Replace ("<li>", "\r\n<li>");
      text = text.Replace ("</li>", "</li>\r\n");
      
      
			List<string> lines = new List<string>();
			if(!string.IsNullOrWhiteSpace(text))
			{
        
				StringReader sr = new StringReader(text);
				string line = null;
				while((line = sr.ReadLine())!=null)
				{
					line = line.Trim ();
					if(string.IsNullOrWhiteSpace(line))
					{
						continue;
					}
					lines.Add(line);
				}
			}
			
			
			text = string.Join("\r\n",lines);
      // Line-break tags are converted only after blank lines are removed, so consecutive <br/>
      // tags still produce empty lines.
      text = text.Replace ("<br/>", "\r\n");
      text = text.Replace ("<BR/>", "\r\n");
      text = text.Replace ("<br />", "\r\n");
      text = text.Replace ("<BR />", "\r\n");
			
			
			return text;
		}

        /// <summary>
        /// Trims the text, tidies the HTML, and re-trims each line, then applies the replace map.
        /// "&lt;UL&gt;&lt;LI&gt;a&lt;/LI&gt;&lt;/UL&gt;" ends as "•  a".
        /// </summary>
        private string ToFormattedText(string text)
        {
            text = text.Trim();
        
        text = HtmlTidy(text);

        StringReader sr = new StringReader(text);
        string line = null;
        string retText = string.Empty;

        while ((line = sr.ReadLine()) != null)
        {
            if (retText != string.Empty)
            {
            retText += "\r\n";
            }
          retText += line.Trim();
        }
        text = retText;

            // Removes paragraph and list tags and turns <li> into a bullet. The final Trim drops
            // the newlines that removed tags leave at the ends.
            foreach(KeyValuePair<string,string> kvp in _ReplaceMap)
            {
                if(text.Contains(kvp.Key))
                {
                    text = text.Replace(kvp.Key, kvp.Value);
                }
            }

            text = text.Trim();
			
			
			
            return text;
        }

        public bool Load(string resourceFile)
        {
            try
            {
                XmlDocument xmlDocument = new XmlDocument();
                // A null resolver stops the document from fetching external DTDs or entities that
                // the language file refers to.
                xmlDocument.XmlResolver = null;
                xmlDocument.Load(resourceFile);

                XPathNavigator navigator = xmlDocument.CreateNavigator();
                // Each /configuration/textSection/Text element holds one string, whose ID
                // attribute is the lookup key and whose inner text is the value.
                XPathExpression textNodeExpression = navigator.Compile("/configuration/textSection/Text");

                XPathNodeIterator textNodeIterator = navigator.Select(textNodeExpression);
              
              while (textNodeIterator.MoveNext())
              {
                    string key = textNodeIterator.Current.GetAttribute("ID", string.Empty);
                    
                    // The first entry for an ID wins. Later duplicates in the file are ignored,
                    // and so are IDs that an earlier load already added.
                    if (!_StringMap.ContainsKey(key))
                    {
                        _StringMap.Add(key, ToFormattedText(textNodeIterator.Current.Value));
                    }
                }

                xmlDocument = null;
                navigator = null;
                GC.Collect();

            }
            catch (FileNotFoundException)
            {
                string.Equals("Resource file {0} Not found. Check file path and try again", resourceFile);
                // Returning false makes LoadResourceFile fall back to the en-US file.
                return false;
            }
            catch (Exception ex)
            {
                // Any other error, such as malformed XML, is logged and reported as a failed load.
                // Entries added before the error stay in the map.
                System.Diagnostics.Debug.Assert(false, ex.Message);
                Log.Error("Failed to load the file : " + resourceFile, ex);
                return false;
            }
            return true;
        }

    }
}
