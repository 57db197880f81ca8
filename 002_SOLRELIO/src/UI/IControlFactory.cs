// Interface of the SOLRELIO framework, written from its callers and its implementation.

namespace SOLRELIO.UI
{
    /// <summary>
    /// Creates the controls and widgets of the screens.
    /// </summary>
    public interface IControlFactory
    {
    }
}
