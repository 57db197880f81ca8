// Stand-in for the FDI host's interfaces and data types, written from the plug-in's callers
// (not the host's own code): the standard and application specific actions a plug-in offers
// to the host's menus.
using System;
using Fdi;

namespace Fdi.Dtm.Ui
{
    /// <summary>The standard actions a plug-in can support.</summary>
    public enum StandardActionId
    {
        /// <summary>Cut.</summary>
        Cut = 0,

        /// <summary>Copy.</summary>
        Copy = 1,

        /// <summary>Paste.</summary>
        Paste = 2,
    }

    /// <summary>Raised with the whole current set when the standard action items change.</summary>
    /// <param name="actionItemSet">The current items.</param>
    public delegate void StandardActionsChangedHandler(FdiList<StandardActionItem> actionItemSet);

    /// <summary>Raised with the whole current set when the application specific action items change.</summary>
    /// <param name="actionItemSet">The current items.</param>
    public delegate void ApplicationSpecificActionsChangedHandler(FdiList<ApplicationSpecificActionItem> actionItemSet);

    /// <summary>
    /// One standard action. Two items are equal when they name the same action.
    /// </summary>
    [Serializable]
    public class StandardActionItem
    {
        /// <summary>The action.</summary>
        public StandardActionId ActionId { get; private set; }

        /// <summary>Whether <paramref name="obj"/> is an item for the same action.</summary>
        public override bool Equals(object obj)
        {
            StandardActionItem other = obj as StandardActionItem;
            return other != null && other.ActionId == ActionId;
        }

        /// <summary>Hash code of the action.</summary>
        public override int GetHashCode()
        {
            return ActionId.GetHashCode();
        }
    }

    /// <summary>
    /// One action of the plug-in's own. Two items are equal when they have the same id.
    /// </summary>
    [Serializable]
    public class ApplicationSpecificActionItem
    {
        /// <summary>Id passed to BeginInvokeApplicationSpecificAction.</summary>
        public int ActionId { get; private set; }

        /// <summary>Whether <paramref name="obj"/> is an item with the same id.</summary>
        public override bool Equals(object obj)
        {
            ApplicationSpecificActionItem other = obj as ApplicationSpecificActionItem;
            return other != null && other.ActionId == ActionId;
        }

        /// <summary>Hash code of the id.</summary>
        public override int GetHashCode()
        {
            return ActionId;
        }
    }

    /// <summary>The standard actions a plug-in offers, and their invocation by the host.</summary>
    public interface IStandardActions
    {
        /// <summary>The standard actions offered.</summary>
        FdiList<StandardActionItem> ActionItemSet { get; }

        /// <summary>Raised when the offered actions change.</summary>
        event StandardActionsChangedHandler StandardActionItemSetChanged;

        /// <summary>Starts running a standard action.</summary>
        /// <param name="action">The action.</param>
        /// <param name="callback">Called when the action is done.</param>
        /// <param name="asyncState">Any object; returned as IAsyncResult.AsyncState.</param>
        IAsyncResult BeginInvokeStandardAction(StandardActionId action, AsyncCallback callback, object asyncState);

        /// <summary>Ends running a standard action.</summary>
        /// <param name="asyncResult">The result returned by BeginInvokeStandardAction.</param>
        void EndInvokeStandardAction(IAsyncResult asyncResult);
    }

    /// <summary>The plug-in's own actions, and their invocation by the host.</summary>
    public interface IApplicationSpecificActions
    {
        /// <summary>The actions offered.</summary>
        FdiList<ApplicationSpecificActionItem> ApplicationSpecificActionItemSet { get; }

        /// <summary>Raised when the offered actions change.</summary>
        event ApplicationSpecificActionsChangedHandler ApplicationSpecificActionItemSetChanged;

        /// <summary>Starts running an action.</summary>
        /// <param name="action">Id of the action.</param>
        /// <param name="callback">Called when the action is done.</param>
        /// <param name="asyncState">Any object; returned as IAsyncResult.AsyncState.</param>
        IAsyncResult BeginInvokeApplicationSpecificAction(int action, AsyncCallback callback, object asyncState);

        /// <summary>Ends running an action.</summary>
        /// <param name="asyncResult">The result returned by BeginInvokeApplicationSpecificAction.</param>
        void EndInvokeApplicationSpecificAction(IAsyncResult asyncResult);
    }
}
