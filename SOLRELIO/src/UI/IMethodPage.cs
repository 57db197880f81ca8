/*
 * Declares a wizard page's life cycle: Enter, Leave and ReEnter as the page is shown, left and
 * shown again, plus navigation hooks.
 */
using System;
using SOLRELIO.Common;

namespace SOLRELIO.UI
{
    /// <summary>
    /// A page of a wizard (method widget).
    /// </summary>
    public interface IMethodPage : IDisposable
    {
        IWizard Wizard { get; set; }
        IWidgetController Controller { get; set; }
        MethodPageDefinition PageDefinition { get; set; }
        IWizardContainer WizardContainer { get; set; }

        void Enter();
        void Leave();
        void ReEnter();
        /// <summary>
        /// OnNext, OnCancel and OnFinish take a callback instead of returning a result, so moving
        /// on can wait until the page has done its work; OnBack takes none.
        /// </summary>
        void OnNext(LoadNextCallback nextCallback);
        void OnBack();
        void OnCancel(LoadCancelCallback cancelCallback);
        void OnFinish(LoadNextCallback finishCallback);
        void WidgetClosing();
        /// <summary>
        /// The flow is handed back as an object through the callback.
        /// </summary>
        void GetFlow(GenericCallback callback);
    }
}
