using System;

namespace SOLRELIO.UI
{
    /// <summary>
    /// A wizard: its method paths, pages and navigation buttons.
    /// </summary>
    public interface IWizard
    {
        void AddMethodPath(String pathName);
        void AddDynamicPath(String methodPath);
        void RemoveAllPages();
        void SetButtonState(MethodPageButtonState methodPageButtonState);
    }
}
