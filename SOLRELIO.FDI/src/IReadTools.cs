/*
 * Contract for reading parameters. A read list is built with CreateReadList and
 * AddParameterToReadList, each entry a path with an attribute. It is then read with a maximum age,
 * either through ICallBackTools or a Begin/End pair, with results and messages exposed.
 */
using Fdi;
using Fdi.DeviceAccess;
using System;

namespace SOLRELIO.FDI
{
    public interface IReadTools
    {
        IAsyncResult ReturnedAsyncResult { get;}

        void AddParameterToReadList(string path, bool useDeviceOnlineModel, AttributeType attribute);
        void CreateReadList();
        bool Read(uint maxAge, ICallBackTools CallBackTools);
        bool BeginRead(uint maxAge, AsyncCallback CallBackTools, object asyncState);
        bool EndRead();

        FdiList<ReadResult> ResultList { get; set; }
        FdiList<ReadSpecifier> ReadList{ get; set; }

        string ResultMessage { get;}

        string ExceptionMessage { get;  set; }
    }
}
