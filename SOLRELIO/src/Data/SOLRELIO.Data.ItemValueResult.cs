namespace SOLRELIO.Data
{
  using System;

  using SOLRELIO.Common;


  /// <summary>
  /// Derives from ItemValue and adds Error information.
  /// </summary>
  public class ItemValueResult : ItemValue
  {
 
    #region Constructors

    /// <summary>
    /// The field initializer already holds a zero status; this sets it again so a default instance
    /// starts with status code 0 and no diagnostic info.
    /// </summary>
    public ItemValueResult()
    {
      this.StatusCode = 0;
    }

    /// <summary>
    /// Constructor that uses ItemIdentifier
    /// </summary>
    public ItemValueResult(ItemIdentifier item)
      : base(item)
    {
    }

    /// <summary>
    /// Constructor that uses item name
    /// </summary>
    public ItemValueResult(string name)
      : base(new ItemIdentifier(name))
    {
    }

    /// <summary>
    /// Constructor that uses ItemValue
    /// </summary>
    public ItemValueResult(ItemValue item)
      : base(item)
    {
    }

    /// <summary>
    /// Copies the status and diagnostic info as well, which the ItemValue constructor does not; a
    /// null source gives a result with the default zero status.
    /// </summary>
    public ItemValueResult(ItemValueResult item)
      : base(item)
    {
      if (item != null)
      {
        this.StatusCode = item.StatusCode;
        this.DiagnosticInfo = item.DiagnosticInfo;
      }
    }

    /// <summary>
    /// Constructor that uses item name
    /// </summary>
    public ItemValueResult(string itemName, int statusCode)
      : base(itemName)
    {
      this.StatusCode = statusCode;
    }

    /// <summary>
    /// Constructor that uses item name
    /// </summary>
    public ItemValueResult(string itemName, int statusCode, DiagnosticInfo diagnosticInfo)
      : base(itemName)
    {
      this.StatusCode = statusCode;
      this.m_DiagnosticInfo = diagnosticInfo;
    }

    /// <summary>
    /// Constructor that uses ItemIdentifier
    /// </summary>
    public ItemValueResult(ItemIdentifier item, int statusCode)
      : base(item)
    {
      this.StatusCode = statusCode;
    }


    /// <summary>
    /// Constructor that uses ItemIdentifier
    /// </summary>
    public ItemValueResult(ItemIdentifier item, int statusCode, DiagnosticInfo diagnosticInfo)
      : base(item)
    {
      this.StatusCode = statusCode;
      this.m_DiagnosticInfo = diagnosticInfo;
    }
    #endregion

    #region Public Properties
    /// <summary>
    /// Get/Set the StatusCode
    /// </summary>
    public StatusCode StatusCode
    {
      get { return this.m_StatusCode; }
      set { this.m_StatusCode = value; }
    }

    private StatusCode m_StatusCode = new StatusCode(0);


        DiagnosticInfo m_DiagnosticInfo;

    /// <summary>
    /// Get/Set the error information
    /// </summary>
    public DiagnosticInfo DiagnosticInfo
    {
      get { return this.m_DiagnosticInfo; }
      set { this.m_DiagnosticInfo = value; }
    }

    /// <summary>
    /// Success is decided only by StatusCode.IsGood, so a result can carry DiagnosticInfo and still
    /// count as a success.
    /// </summary>
    public bool IsSuccess()
    {
        if (StatusCode.IsGood(this.StatusCode))
            return true;
        else
            return false;
    }
    #endregion

    #region Overridden Methods
    /// <summary>
    /// Overridden ToString method of Object
    /// </summary>
    public override string ToString()
    {
      // A null Value prints as the text "Null", e.g. "Pressure = Null", so logging never throws on
      // an unread item.
      return this.Name + " = " + ((this.Value == null) ? "Null" : this.Value.ToString());
    }
    #endregion
  }

}
