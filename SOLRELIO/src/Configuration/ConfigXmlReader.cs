namespace SOLRELIO.Configuration
{

  using System;
  using System.IO;
  using System.Xml;
  using System.Xml.Schema;


  /// <summary>
  /// An XmlTextReader with added features used by the Framework configuration classes.
  /// </summary>
  public class ConfigXmlReader : XmlTextReader, IDisposable
  {

    #region Private Fields

    private string  _Filename  = string.Empty;

    /// <summary>
    /// Used to determine if a LineOffset applies to the entire Xml file.
    /// </summary>
    private bool _LineNumberIsConstant = false;

    private int     _LineOffset   = 0;
    private string  _RawXml       = string.Empty;

    #endregion

    #region Public Properties

    public string Filename
    {
      get
      {
        return _Filename;
      }
    }

    /// <summary>
    /// With a constant line number every position reports the offset itself. Otherwise the offset
    /// is where the fragment starts, e.g. offset 10 and reader line 3 give 12. An offset of 0 or
    /// less leaves the reader's line as it is.
    /// </summary>
    public int LineNumber
    {
      get
      {
        if (_LineNumberIsConstant)
          return _LineOffset;
        else if (_LineOffset > 0)
          return (base.LineNumber + (_LineOffset - 1));
        else
          return base.LineNumber;
      }
    }

    /// <summary>
    /// Internal use only.
    /// This was added because Xml errors were suppressed when using the rare occurrence
    /// of using a ConfigReader to restart a reader loading from a section already loaded.
    /// When this happens, we can use this rawXml to re-create the reader object.
    /// </summary>
    internal string RawXml
    {
      get
      {
        return _RawXml;
      }
    }

    #endregion

    #region Constructor

    public ConfigXmlReader
      (
      string rawXml,
      string filename,
      int lineOffset
      )
    : this(rawXml, filename, lineOffset, false)
    {
    }

    public ConfigXmlReader
      (
      string rawXml,
      string filename,
      int lineOffset,
      bool lineNumberIsConstant
      )
    : base(new StringReader(rawXml))
    {
      // A null resolver stops external entities and DTDs from being fetched while the
      // configuration is read.
      this.XmlResolver = null;
      _RawXml = rawXml;
      _Filename = filename;
      _LineOffset = lineOffset;
      _LineNumberIsConstant = lineNumberIsConstant;
    }

    #endregion

    #region Public Methods

    internal ConfigXmlReader Clone()
    {
      return new ConfigXmlReader(_RawXml, _Filename, _LineOffset, _LineNumberIsConstant);
    }

    /// <summary>
    /// ReadOuterXml moves this reader past the current element. The new reader keeps the parent's
    /// offset, not the element's own start line.
    /// </summary>
    public ConfigXmlReader GetInnerXmlConfigReader()
    {
      int lineOffset = _LineOffset;
      String innerXml = this.ReadOuterXml();
      ConfigXmlReader configReader = new ConfigXmlReader(innerXml, _Filename, lineOffset);
      return configReader;
    }

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    #endregion

    #region Protected Methods

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        // Drops the raw text so that a Clone after disposal has nothing to rebuild from.
        _RawXml = string.Empty;
        this.Close();
      }
      base.Dispose(disposing);
    }

    #endregion
  }

}
