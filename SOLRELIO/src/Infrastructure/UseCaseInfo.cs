using System;
using SOLRELIO.Network;

namespace SOLRELIO.Infrastructure
{
    /// <summary>
    /// Provides use case info.
    /// </summary>
    public class UseCaseInfo
    {
        /// <summary>
        /// The device related to the use case.
        /// </summary>
        private IDevice _Device;
        /// <summary>
        /// Use case name.
        /// </summary>
        private String _Name;
        /// <summary>
        /// Data used by the use case.
        /// </summary>
        private Object _Data;
        /// <summary>
        /// Indicates the user action type. Possible values-"action_update_view", "action_update_data", "action_new_win"
        /// where,
        /// "action_update_view" will load the user action view in the same target region(Main window).
        /// "action_new_new" will load the user action view in the new window(Top window).
        /// Default value is "action_update_view".
        /// </summary>
        private String _ActionType;

        /// <summary>
        /// Initializes a new instance of the <see cref="UseCaseInfo"/> class.
        /// </summary>
        /// <param name="useCaseName">Name of the use case event handler to be executed.</param>
        /// <param name="device">Related <see cref="IDevice"/>.</param>
        /// <param name="actionType">Indicates the user action type. 
        /// Possible values-"action_update_view", "action_update_data", "action_new_win"
        /// where,
        /// "action_update_view" will load the user action view in the same target region(Main window).
        /// "action_new_new" will load the user action view in the new window(Top window).
        /// Default value is "action_update_view".
        /// </param>
        public UseCaseInfo(string useCaseName, IDevice device, string actionType)
        {
            // Data is not set here and stays null. ActionType is stored as passed, with no default
            // applied.
            this.Device = device;
            this.Name = useCaseName;
            this.ActionType = actionType;
        }

        /// <summary>
        /// Gets or sets the related device.
        /// </summary>
        /// <value>The device.</value>
        public IDevice Device
        {
            get { return _Device; }
            set { _Device = value; }
        }

        /// <summary>
        /// Gets or sets the use case name which is to be executed.
        /// </summary>
        /// <value>Name of the use case event to be executed.</value>
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        /// <summary>
        /// Gets or sets data related to the use case.
        /// </summary>
        /// <value>The data.</value>
        public object Data
        {
            get { return _Data; }
            set { _Data = value; }
        }

        /// <summary>
        /// Gets or sets the type of the user action.
        /// Possible values-"action_update_view", "action_update_data", "action_new_win"
        /// where,
        /// "action_update_view" will load the user action view in the same target region(Main window).
        /// "action_new_new" will load the user action view in the new window(Top window).
        /// Default value is "action_update_view".
        /// </summary>
        /// <value>The type of the action.</value>
        public string ActionType
        {
            get { return _ActionType; }
            set { _ActionType = value; }
        }
    }
}
