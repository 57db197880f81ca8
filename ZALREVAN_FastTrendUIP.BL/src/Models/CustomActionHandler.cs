/*
 * Exposes a list of application-specific action items and an int-taking callback through
 * IApplicationSpecificActions. The constructor stores both. The Begin/End pair runs the callback
 * asynchronously. UpdateActionItemSet refreshes entries in the stored list and raises the change
 * event with that list. The list field is shared by the property, the updater and the event
 * payload, so assigning ApplicationSpecificActionItemSet changes what later updates act on and
 * report.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Fdi;
using Fdi.Dtm.Ui;

namespace ZALREVAN_FastTrendUIP.BL.Models
{
    /// <summary>
    /// Delegate InvokeCustomAction
    /// </summary>
    /// <param name="actionId">The action identifier.</param>
    internal delegate void InvokeCustomAction(int actionId);

    /// <summary>
    /// Class CustomActionHandler.
    /// </summary>
    internal class CustomActionHandler : IApplicationSpecificActions
    {
        /// <summary>
        /// The action items
        /// </summary>
        private FdiList<ApplicationSpecificActionItem> _ActionItems = null;

        /// <summary>
        /// The custom action
        /// </summary>
        private InvokeCustomAction _InvokeCustomAction;

        /// <summary>
        /// The custom action item set changed
        /// </summary>
        private ApplicationSpecificActionsChangedHandler _CustomActionItemSetChanged;

        public CustomActionHandler(FdiList<ApplicationSpecificActionItem> actionItems, InvokeCustomAction customAction)
        {
            _ActionItems = actionItems;
            _InvokeCustomAction = customAction;
        }

        public FdiList<Fdi.Dtm.Ui.ApplicationSpecificActionItem> ApplicationSpecificActionItemSet
        {
            get
            {
                return _ActionItems;
            }

            set
            {
                _ActionItems = value;
            }
        }

        public event ApplicationSpecificActionsChangedHandler ApplicationSpecificActionItemSetChanged
        {
            add
            {
                _CustomActionItemSetChanged += value;
            }

            remove
            {
                _CustomActionItemSetChanged -= value;
            }
        }

        public IAsyncResult BeginInvokeApplicationSpecificAction(int action, AsyncCallback callback, object asyncState)
        {
            // The delegate's own BeginInvoke starts _InvokeCustomAction asynchronously. The
            // returned IAsyncResult must be handed to EndInvokeApplicationSpecificAction, which
            // blocks until the call ends and rethrows any exception the action raised.
            return _InvokeCustomAction.BeginInvoke(action, callback, asyncState);
        }

        public void EndInvokeApplicationSpecificAction(IAsyncResult asyncResult)
        {
            _InvokeCustomAction.EndInvoke(asyncResult);
        }

        internal void UpdateActionItemSet(FdiList<Fdi.Dtm.Ui.ApplicationSpecificActionItem> actionItemSets)
        {
            // A null or empty argument returns before the event, so subscribers get no
            // notification for it.
            if (actionItemSets == null || actionItemSets.Count == 0)
                return;

            foreach (ApplicationSpecificActionItem item in actionItemSets)
            {
                // Only items the stored list already contains are removed and added back, so the
                // passed instance takes the place of the matching entry. Null and unknown items
                // are skipped. The event below fires with the whole list even when nothing
                // matched.
                if ((item != null) && _ActionItems.Contains(item))
                {
                    _ActionItems.Remove(item);
                    _ActionItems.Add(item);
                }
            }

            if (_CustomActionItemSetChanged != null)
                _CustomActionItemSetChanged(_ActionItems);
        }
    }
}
