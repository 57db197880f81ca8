/*
 * Contract that hands out an AsyncCallback, optionally tied to an EndDelegate, with a wait method
 * and a timeout setting.
 */
using System;

namespace SOLRELIO.FDI
{
    public interface ICallBackTools
    {
        int CallbackTimeout { get; set; }

        bool CalledBackReturned { get; set; }

        IAsyncResult Result { get; }

        AsyncCallback GetCallBackDelegate();
        AsyncCallback GetCallBackDelegate(EndDelegate endFunction);
        bool WaitForCallback();

        void Clear();
    }
}
