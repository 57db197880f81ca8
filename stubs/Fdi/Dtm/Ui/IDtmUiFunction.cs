// Stand-in for the FDI host's interfaces and data types, written from the plug-in's callers
// (not the host's own code): the interface a user interface plug-in implements, and the types
// of its Init and BeginClose arguments.
using System;
using System.Globalization;
using Fdi;
using Fdi.DeviceAccess;
using Fdi.Frame;

namespace Fdi.Dtm.Ui
{
    /// <summary>Whether the plug-in works on the connected device (the only context the callers name).</summary>
    public enum Context
    {
        /// <summary>Working on the connected device.</summary>
        Online = 0,
    }

    /// <summary>Kinds of trace output the host asks the plug-in to write (the plug-ins only keep the setting).</summary>
    public enum TraceEventTypes
    {
    }

    /// <summary>Called by the plug-in to ask the host to close it.</summary>
    public delegate void CloseMeRequestHandler();

    /// <summary>Called by the plug-in to report the progress of an operation (for example closing).</summary>
    /// <param name="progressInfo">Percentage and message.</param>
    public delegate void ProgressCallback(ProgressInfo progressInfo);

    /// <summary>
    /// A user interface plug-in as the host drives it: Init once, then show it, then close it with
    /// BeginClose/EndClose.
    /// </summary>
    public interface IDtmUiFunction
    {
        /// <summary>Label the plug-in gives itself for the host's display.</summary>
        string SystemGuiLabel { get; }

        /// <summary>Kinds of trace output the plug-in should write.</summary>
        TraceEventTypes TraceLevel { get; set; }

        /// <summary>The plug-in's own actions for the host's menus, or null.</summary>
        IApplicationSpecificActions CustomActions { get; }

        /// <summary>The standard actions (cut, copy, paste) the plug-in supports, or null.</summary>
        IStandardActions StandardActions { get; }

        /// <summary>Hands the plug-in its device access, frame and settings.</summary>
        /// <param name="deviceAccess">Access to the device.</param>
        /// <param name="frame">The host application.</param>
        /// <param name="closeMeRequestCallback">Called by the plug-in to ask the host to close it.</param>
        /// <param name="context">Online.</param>
        /// <param name="currentCountry">The user's region.</param>
        /// <param name="currentCulture">The user's culture.</param>
        void Init(IDeviceAccess deviceAccess, IFrame frame, CloseMeRequestHandler closeMeRequestCallback, Context context, RegionInfo currentCountry, CultureInfo currentCulture);

        /// <summary>Starts closing the plug-in.</summary>
        /// <param name="progressCallback">Receives close progress, or null.</param>
        /// <param name="callback">Called when the plug-in is ready to be closed.</param>
        /// <param name="asyncState">Any object; returned as IAsyncResult.AsyncState.</param>
        IAsyncResult BeginClose(ProgressCallback progressCallback, AsyncCallback callback, object asyncState);

        /// <summary>Ends closing the plug-in.</summary>
        /// <param name="asyncResult">The result returned by BeginClose.</param>
        void EndClose(IAsyncResult asyncResult);
    }
}
