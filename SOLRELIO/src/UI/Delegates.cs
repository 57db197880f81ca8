using System;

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

    /// <summary>Called by a wizard page when the wizard may go on to the next page (or finish).</summary>
    public delegate void LoadNextCallback();

    /// <summary>Called by a wizard page when the wizard may cancel.</summary>
    public delegate void LoadCancelCallback();

    /// <summary>Called when an asynchronous step is done, with its result.</summary>
    public delegate void GenericCallback(object result);

    /// <summary>Raised by a widget to ask its parent to close it.</summary>
    public delegate void RequestCloseWidgetDelegate(object sender, EventArgs e);

    /// <summary>Raised when a widget has closed.</summary>
    public delegate void WidgetClosedDelegate(object sender, EventArgs e);
}
