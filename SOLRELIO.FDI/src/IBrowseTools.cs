/*
 * Contract for browsing a node path, either in one call through an ICallBackTools object or split
 * into BeginBrowse and EndBrowse, exposing results, status and any exception message.
 */
using Fdi;
using Fdi.DeviceAccess;
using System;

namespace SOLRELIO.FDI
{
    public interface IBrowseTools
    {
        IAsyncResult ReturnedAsyncResult { get; }

        StatusCode ServiceResult { get; set; }

        FdiList<BrowseResult> ResultList { get; set; }

        NodeSpecifier NodeSpecifier { get; set; }

        bool Browse(string nodePath, ICallBackTools CallBackTools);
        bool BeginBrowse(string nodePath, AsyncCallback CallBackTools, object asyncState);
        bool EndBrowse();

        string ExceptionMessage { get; set; }
    }
}
