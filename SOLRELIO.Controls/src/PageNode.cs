/*
 * Holds a method page, the UI element that shows it and its definition, and releases them together
 * when disposed.
 */
using System;

using System.Windows;

using SOLRELIO.Common;
using SOLRELIO.UI;

namespace SOLRELIO.Controls
{
    public class PageNode:System.IDisposable
    {
        public IMethodPage Page
        {
            get { return _Page; }
            set { _Page = value; }
        }

        public UIElement View
        {
            get { return _View; }
            set { _View = value; }
        }
        public MethodPageDefinition Definition
        {
            get { return _Definition; }
            set { _Definition = value; }
        }

        private IMethodPage _Page = null;
        private UIElement _View = null;
        private MethodPageDefinition _Definition = null;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The page is disposed and cleared; the view is disposed only when it implements IControl,
        /// and a plain UIElement is left as is. The definition is only dropped, never disposed.
        /// </summary>
        private void Dispose(bool disposable)
        {
            if (disposable == true)
            {
                if (_Page != null)
                {
                    _Page.Dispose();
                    _Page = null;
                }
                if (_View != null)
                {
                    IControl control = _View as IControl;
                    if (control != null)
                    {
                        control.Dispose();
                        control = null;
                    }
                }
                if (_Definition != null)
                {
                    _Definition = null;
                }
            }
        }

    }
}
