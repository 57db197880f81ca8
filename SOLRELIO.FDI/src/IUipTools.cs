/*
 * Contract for opening a UIP by GUID string, plainly or modally, and for closing it. Each step
 * comes as one call with ICallBackTools or as a Begin/End pair. It exposes the returned invoke id,
 * the called GUID, the modal open status and any exception message.
 */
using Fdi;
using System;

namespace SOLRELIO.FDI
{
    public interface IUipTools
    {
        OpenModalStatus openModalStatus { get; set; }

        IAsyncResult ReturnedAsyncResult { get; }

        InvokeId ReturnedInvokeId { get; set; }

        Guid CalledGuid { get; }

        string ExceptionMessage { get; set; }

        bool OpenUip(string guidString, ICallBackTools CallBackTools);
        bool BeginOpenUip(string guidString, AsyncCallback CallBackTools, object asyncState);
        bool EndOpenUip();

        bool CloseUip(ICallBackTools CallBackTools);
        bool BeginCloseUip(AsyncCallback CallBackTools, object asyncState);
        bool EndCloseUip();

        bool OpenUipModal(string guidString, ICallBackTools CallBackTools);
        bool BeginOpenUipModal(string guidString, AsyncCallback CallBackTools, object asyncState);
        bool EndOpenUipModal();
    }
}
