/*
 * Contract for InitLock and ExitLock. Each is offered as one call taking write specifiers, an
 * ICallBackTools object and a ref stop flag, or as a Begin/End pair on a node specifier.
 */
using Fdi;
using Fdi.DeviceAccess;
using System;

namespace SOLRELIO.FDI
{
    public interface ILockTools
    {
        //InitLock
        bool InitLock(FdiList<WriteSpecifier> writeSpecifier, bool useDeviceOnlineModel, ICallBackTools callBack, ref bool terminateRunningTeste);
        bool BeginInitLock(NodeSpecifier nodeSpecifier, AsyncCallback callback, object asyncState);
        bool EndInitLock();

        //ExitLock
        bool ExitLock(FdiList<WriteSpecifier> writeSpecifier, bool useDeviceOnlineModel, ICallBackTools callBack, ref bool terminateRunningTeste);
        bool BeginExitLock(NodeSpecifier nodeSpecifier, AsyncCallback callback, object asyncState);
        bool EndExitLock();
    }
}
