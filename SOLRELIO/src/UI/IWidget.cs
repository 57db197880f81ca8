using System;

namespace SOLRELIO.UI
{
    /// <summary>
    /// A screen (widget) of the program.
    /// </summary>
    public interface IWidget : IDisposable
    {
        string WidgetName { get; set; }

        void Close();
        void DeactivateWidget();
    }
}
