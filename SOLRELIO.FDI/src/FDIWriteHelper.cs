/*
 * Drives asynchronous FDI device operations as chains of Begin/End callbacks, each run under a
 * device lock taken and released through AccessControl. StartWrite takes the lock, writes the
 * given specifiers and releases the lock; StartTransfer takes the lock, enters direct access,
 * sends one HART frame as an XML request, leaves direct access and releases the lock. Neither
 * method returns a result: each fills one response object with results or an exception and hands
 * it to the caller's callback. After a failure, ExitLock and ExitDirectAccess unwind the lock or
 * direct access before that callback runs.
 */
using System;
using Fdi.DeviceAccess;
using System.Diagnostics;

namespace SOLRELIO.FDI
{
    public class FDIWriteHelper
    {
        readonly IDeviceAccess _DeviceAccess;

        public FDIWriteHelper(IDeviceAccess deviceAccess)
        {
            Debug.Assert(deviceAccess != null);
            _DeviceAccess = deviceAccess;
        }

        public void StartWrite(Fdi.FdiList<WriteSpecifier> writeSpecifiers, Action<WriteResponse> writeResponseCallback)
        {
            // The same specifier is used to take and to release the lock.
            NodeSpecifier lockNodeSpecifier = new NodeSpecifier(string.Empty, true);
            // The single object handed to the callback; results and any exception collect on it.
            WriteResponse writeResponse = new WriteResponse();
            try
            {
                _DeviceAccess.AccessControl.BeginInitLock(lockNodeSpecifier, "", (arInitLock) =>
                {
                    try
                    {
                        // EndInitLock rethrows a failed lock request; the catch below then reports
                        // straight to the caller, with no lock to release.
                        _DeviceAccess.AccessControl.EndInitLock(arInitLock);
                        _DeviceAccess.DeviceModel.BeginWrite(writeSpecifiers, false, arWrite =>
                        {
                            try
                            {
                                // Results are stored before the lock is released, and the caller
                                // is told only after EndExitLock returns.
                                writeResponse.WriteResults = _DeviceAccess.DeviceModel.EndWrite(arWrite);
                                _DeviceAccess.AccessControl.BeginExitLock(lockNodeSpecifier, arExitLock =>
                                    {
                                        _DeviceAccess.AccessControl.EndExitLock(arExitLock);
                                        writeResponseCallback(writeResponse);
                                    }, "BeginExitLock");
                            }
                            catch (Exception e)
                            {
                                // A failed write still releases the lock through ExitLock, which
                                // then reports; if releasing also fails, that error replaces the
                                // write error on the response.
                                writeResponse.Exception = e;
                                ExitLock(lockNodeSpecifier, writeResponse, writeResponseCallback);
                                Log.Debug("StartWrite :: Exception occurred while writing. ",writeResponse.Exception);
                            }
                        }, "BeginWrite");
                    }
                    catch (Exception e)
                    {
                        writeResponse.Exception = e;
                        writeResponseCallback(writeResponse);
                    }
                }, "BeginInitLock");
            }
            catch (Exception e)
            {
                // Reached when BeginInitLock throws at once; no lock is held and the callback runs
                // on the calling thread.
                writeResponse.Exception = e;
                writeResponseCallback(writeResponse);
            }
        }
        public void StartTransfer(HartFrame hartFrame,Action<TransferResponse> transferResponseCallback)
        {
            TransferResponse transferResponse = new TransferResponse();
            NodeSpecifier lockNodeSpecifier = new NodeSpecifier(string.Empty, true);
            // Builds the request outside the try, so a problem with the frame throws to the caller
            // instead of reaching the callback. REQUEST holds the data bytes as uppercase hex with
            // the separators removed: bytes 0x01 and 0xAB become 01-AB, then 01AB.
            string sendData = String.Format("<TransferSendData xmlns=\"http://HCF/2012/FDI/PROFILE/HART\" COMMAND=\"{0}\" REQUEST=\"{1}\"></TransferSendData>", hartFrame.Command, BitConverter.ToString(hartFrame.Data).Replace("-", string.Empty));
            try
            {
                // Order of steps: take the lock, enter direct access, transfer, leave direct
                // access, release the lock. Every failure is stored on the response and the
                // callback is invoked; once the lock is taken, it is released before that, and
                // once direct access is entered, it is left before that.
                _DeviceAccess.AccessControl.BeginInitLock(lockNodeSpecifier, "", (arInitLock) =>
                {
                    try
                    {
                        _DeviceAccess.AccessControl.EndInitLock(arInitLock);
                        // The lock is held from here on, so every report below releases it first.
                        Action<TransferResponse> reportToCaller = transferResponseCallback;
                        // Rebinding the captured variable makes every later report in the nested
                        // lambdas pass through ExitLock; reportToCaller keeps the original so
                        // ExitLock does not call itself.
                        transferResponseCallback = response => ExitLock(lockNodeSpecifier, response, reportToCaller);
                        _DeviceAccess.DirectAccess.BeginInitDirectAccess("", (directInitLock) =>
                        {
                            try
                            {
                              
                                // If entering direct access fails, the outer catch of this lambda
                                // reports through the wrapped callback, so only the lock is
                                // released.
                                _DeviceAccess.DirectAccess.EndInitDirectAccess(directInitLock);
                                try
                                {
                                    _DeviceAccess.DirectAccess.BeginTransfer(sendData, arWrite =>
                                    {
                                        try
                                        {
                                            // The device reply is stored before direct access is
                                            // left, so it survives a later failure there.
                                            transferResponse.TransferData = _DeviceAccess.DirectAccess.EndTransfer(arWrite);
                                            try
                                            {
                                                _DeviceAccess.DirectAccess.BeginExitDirectAccess(false, arExitLock =>
                                                {
                                                     try
                                                    {
                                                        // A failure to leave direct access after a good
                                                        // transfer is stored on the response; the wrapped
                                                        // callback still releases the lock and reports.
                                                        _DeviceAccess.DirectAccess.EndExitDirectAccess(arExitLock);
                                                    }
                                                    catch (Exception e)
                                                    {
                                                        transferResponse.Exception = e;
                                                        
                                                    }
                                                    transferResponseCallback(transferResponse);
                                                }, "BeginExitDirectAccess");
                                            }
                                            catch (Exception e)
                                            {
                                                // BeginExitDirectAccess threw at once, so leaving is
                                                // not retried; only the lock is released before
                                                // reporting.
                                                transferResponse.Exception = e;
                                                transferResponseCallback(transferResponse);
                                            }
                                        }
                                        catch (Exception e)
                                        {
                                            // The transfer failed while direct access is entered,
                                            // so ExitDirectAccess leaves it before the wrapped
                                            // callback releases the lock.
                                            transferResponse.Exception = e;
                                            ExitDirectAccess(transferResponse, transferResponseCallback);
                                        }
                                    }, "BeginTransfer");
                                }
                                catch (Exception e)
                                {
                                    // BeginTransfer threw at once; this is unwound the same way as
                                    // a failed EndTransfer.
                                    transferResponse.Exception = e;
                                    ExitDirectAccess(transferResponse, transferResponseCallback);
                                }
                            }
                            catch (Exception e)
                            {
                                transferResponse.Exception = e;
                                transferResponseCallback(transferResponse);
                            }
                        },"BeginInitDirectAccess");
                    }
                    catch (Exception e)
                    {
                        // If EndInitLock failed, the callback is not yet wrapped and reports
                        // directly; if BeginInitDirectAccess threw, it is wrapped and releases the
                        // lock first.
                        transferResponse.Exception = e;
                        transferResponseCallback(transferResponse);
                    }
                }, "BeginInitLock");
            }
            catch (Exception e)
            {
                transferResponse.Exception = e;
                // As in StartWrite, no lock is held when BeginInitLock itself throws.
                transferResponseCallback(transferResponse);
            }
        }

        /// <summary>
        /// Leaves direct access after a failed transfer, then runs the callback. The transfer's
        /// error stays on the response, and the callback still runs once.
        /// </summary>
        private void ExitDirectAccess(TransferResponse response, Action<TransferResponse> responseCallback)
        {
            try
            {
                _DeviceAccess.DirectAccess.BeginExitDirectAccess(false, arExit =>
                {
                    try
                    {
                        _DeviceAccess.DirectAccess.EndExitDirectAccess(arExit);
                    }
                    catch (Exception e)
                    {
                        // Only logged, unlike in ExitLock, so the transfer's own error stays on
                        // the response.
                        Log.Debug("StartTransfer :: Exception occurred while leaving direct access. ", e);
                    }
                    responseCallback(response);
                }, "BeginExitDirectAccess");
            }
            catch (Exception e)
            {
                Log.Debug("StartTransfer :: Exception occurred while leaving direct access. ", e);
                responseCallback(response);
            }
        }

        /// <summary>
        /// Releases the device lock taken on the root node, then runs the callback. A failure to
        /// release is stored on the response, and the callback still runs once.
        /// </summary>
        private void ExitLock<T>(NodeSpecifier lockNodeSpecifier, T response, Action<T> responseCallback) where T : Response
        {
            try
            {
                _DeviceAccess.AccessControl.BeginExitLock(lockNodeSpecifier, arExitLock =>
                {
                    try
                    {
                        _DeviceAccess.AccessControl.EndExitLock(arExitLock);
                    }
                    catch (Exception e)
                    {
                        // Overwrites any earlier error, so the caller then sees the release
                        // failure instead of the operation's own.
                        response.Exception = e;
                    }
                    responseCallback(response);
                }, "BeginExitLock");
            }
            catch (Exception e)
            {
                response.Exception = e;
                responseCallback(response);
            }
        }
    }
}
