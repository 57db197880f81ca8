/*
 * Exposes a list of standard action items and a StandardActionId callback through
 * IStandardActions. The constructor stores both. The Begin/End pair runs the callback
 * asynchronously. UpdateActionItemSet refreshes entries in the stored list and raises the change
 * event with that list. The list field is shared by ActionItemSet, the updater and the event
 * payload, so reassigning the property changes what later updates modify and report.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Fdi;
using Fdi.Dtm.Ui;

namespace ZALREVAN_FastTrendUIP.BL.Models
{
    /// <summary>
    /// Delegate InvokeStandardAction
    /// </summary>
    /// <param name="actionId">The action identifier.</param>
    internal delegate void InvokeStandardAction(StandardActionId actionId);


    /// <summary>
    /// Class StandardActionHandler
    /// </summary>
    internal class StandardActionHandler : IStandardActions
    {
        /// <summary>
        /// The action item set
        /// </summary>
        private FdiList<StandardActionItem> _ActionItemSet = null;

        /// <summary>
        /// The standard action item set changed
        /// </summary>
        private StandardActionsChangedHandler _StandardActionItemSetChanged;

        /// <summary>
        /// The invoke standard action
        /// </summary>
        private InvokeStandardAction _InvokeStandardAction;

        public StandardActionHandler(FdiList<StandardActionItem> actionItemSet, InvokeStandardAction standardAction)
        {
            _ActionItemSet = actionItemSet;
            _InvokeStandardAction = standardAction;
        }

        public FdiList<StandardActionItem> ActionItemSet
        {
            get
            {
                return _ActionItemSet;
            }

            set
            {
                _ActionItemSet = value;
            }
        }

        public event StandardActionsChangedHandler StandardActionItemSetChanged
        {
            add
            {
                _StandardActionItemSetChanged += value;
            }

            remove
            {
                _StandardActionItemSetChanged -= value;
            }
        }

        public IAsyncResult BeginInvokeStandardAction(StandardActionId action, AsyncCallback callback, object asyncState)
        {
            // The delegate's own BeginInvoke starts _InvokeStandardAction asynchronously. The
            // returned IAsyncResult must be passed to EndInvokeStandardAction, which blocks until
            // the action ends and rethrows its exception if it threw.
            return _InvokeStandardAction.BeginInvoke(action, callback, asyncState);
        }

        public void EndInvokeStandardAction(IAsyncResult asyncResult)
        {
            _InvokeStandardAction.EndInvoke(asyncResult);
        }

        internal void UpdateActionItemSet(FdiList<Fdi.Dtm.Ui.StandardActionItem> actionItemSets)
        {
            // A null or empty argument returns early, so no change event is raised for it.
            if (actionItemSets == null || actionItemSets.Count == 0)
                return;

            foreach (StandardActionItem item in actionItemSets)
            {
                // Only non-null items already present are removed and re-added, so the passed
                // instance takes the matching entry's place. Other items are ignored, and the
                // event still fires with the full list afterwards.
                if ((item != null) && _ActionItemSet.Contains(item))
                {
                    _ActionItemSet.Remove(item);
                    _ActionItemSet.Add(item);
                }
            }

            if (_StandardActionItemSetChanged != null)
                _StandardActionItemSetChanged(_ActionItemSet);
        }
    }
}
