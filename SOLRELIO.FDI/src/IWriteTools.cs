using System;


namespace SOLRELIO.FDI
{
    /// <summary>
    /// Contract for collecting device parameter values into a write list and sending them to the
    /// device, either blocking through Write or split into BeginWrite and EndWrite.
    /// </summary>
    public interface IWriteTools
    {
        // Stores the results of the write operation. If the operation fails, the description of the errors that occurred are stored in this list.
        Fdi.FdiList<Fdi.DeviceAccess.WriteResult> ResultList { get; set; }
        // Include the write specifiers that you want to have access to.
        Fdi.FdiList<Fdi.DeviceAccess.WriteSpecifier> WriteList { get; set; }
        IAsyncResult ReturnedAsyncResult { get; }
        string ResultMessage { get; }

        void AddParameterToWriteList(string path, bool useDeviceOnlineModel, Fdi.DataTypes.DataValue dataValue);
        void AddParameterToWriteList(string path, bool useDeviceOnlineModel, int value);
        void AddParameterToWriteList(string path, bool useDeviceOnlineModel, float value);
        /// <summary>
        /// terminateRunningTest is passed by reference, so the flag can be read or changed during
        /// the write.
        /// </summary>
        bool Write(ICallBackTools CallBackTools, ref bool terminateRunningTest);

        /// <summary>
        /// The callback parameter is an AsyncCallback, not the ICallBackTools taken by Write.
        /// </summary>
        bool BeginWrite(AsyncCallback CallBackTools, object asyncState);
        bool EndWrite();
        /// <summary>
        /// Builds the list that the AddParameterToWriteList overloads fill.
        /// </summary>
        void CreateWriteList();
        void AddParameterToWriteList(string path, bool useDeviceOnlineModel, string value);

        string ExceptionMessage { get; set; }
    }
}
