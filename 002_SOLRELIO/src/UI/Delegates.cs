// Event delegates and callbacks of SOLRELIO.UI, written from their callers.
namespace SOLRELIO.UI
{
    /// <summary>Raised when the help text of a screen changes.</summary>
    public delegate void HelpTextChangedDelegate(string text);

    /// <summary>Raised when the help label of a screen changes.</summary>
    public delegate void HelpLabelChangedDelegate(string text);

    /// <summary>Raised when a screen is to be saved as PDF.</summary>
    public delegate void SaveToPDFDelegate();

    /// <summary>Raised when a screen is to be printed.</summary>
    public delegate void PrintDelegate();
}
