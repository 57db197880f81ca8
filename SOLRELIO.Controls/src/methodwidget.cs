/*
 * Runs a multi-page wizard inside a widget. The pages come from method paths, which are lists of
 * page names under the definition's "methodPaths" element. Each name is resolved against the view
 * definition and kept in order in a linked list of PageNode. Initialize must run before
 * ChooseOrLoadMethodPath, which fills the list from DefaultMethodPath or from the path a flow page
 * returns, then initializes the controller, sets the Init buttons and shows the head page. The
 * Next, Finish and Cancel buttons hand control to the current page with LoadNextCallbackHandler,
 * and the page decides when the wizard moves on. Pages share values through SetValue and GetValue,
 * and Dispose releases those values along with the pages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;

using SOLRELIO.UI;
using SOLRELIO.Common;

namespace SOLRELIO.Controls
{
    /// <summary>
    /// Interaction logic for MethodWidget.xaml
    /// </summary>
    public partial class MethodWidget : WidgetControl, IWizardContainer, IWizard
    {
        /// <summary>
        /// Holds the name last passed to AddMethodPath, even when no such path exists.
        /// RemoveCurrentMethodPath and RemoveDynamicPath look up their path by this name.
        /// </summary>
        public String CurrentMethodPath
        {
            get { return _CurrentMethodPath; }
        }

        /// <summary>
        /// Picks the branch in OnMethodCancel. When true, Cancel and Home return to the head of the
        /// page list, and the head page keeps its page object and gets ReEnter.
        /// </summary>
        public Boolean IsCustomMethodAbort
        {
            get { return _IsCustomMethodAbort; }
            set { _IsCustomMethodAbort = value; }
        }

        /// <summary>
        /// Read only by OnMethodCancel when IsCustomMethodAbort is false. True moves on to the page
        /// after the current one. False goes through LoadFirstPage.
        /// </summary>
        public Boolean IsMethodAborted { get; set; }

        /// <summary>
        /// Set by Initialize from Definition. It is null when Definition is of another type, and
        /// ChooseOrLoadMethodPath then throws inside its try, so the error is logged and the
        /// callback is never called.
        /// </summary>
        public MethodWidgetDefinition MethodWidgetDefinition { get; set; }

        /// <summary>
        /// The ordered wizard pages. AddLast skips names already present, but AddPageAfter,
        /// AddFirst, AddNext, AddBefore and AddPageBefore insert without that check.
        /// </summary>
        private LinkedList<PageNode> _PageList = new LinkedList<PageNode>();

        /// <summary>
        /// The node on screen. Load sets it, and Back, Next, AddNext and AddBefore all work
        /// relative to it.
        /// </summary>
        private LinkedListNode<PageNode> _CurrentPage = null;

        /// <summary>
        /// The node LoadFirstPage settles on and reloads.
        /// </summary>
        private LinkedListNode<PageNode> _MethodCompletePage = null;

        /// <summary>
        /// Values that pages pass to each other. Any value that implements IDisposable is disposed
        /// with the widget, so the widget owns what is stored here.
        /// </summary>
        private Dictionary<String, Object> _TempDictionary = null;

        private String _CurrentMethodPath = String.Empty;

        private Boolean _IsCustomMethodAbort = false;

        /// <summary>
        /// Custom accessors over a private delegate. UpdateMethodEvent raises it.
        /// </summary>
        public event UpdateMethodEventHandler UpdateMethodEventHandler
        {
            add
            {
                this._UpdateMethodEventHandler += value;
            }
            remove
            {
                this._UpdateMethodEventHandler -= value;
            }
        }

        private UpdateMethodEventHandler _UpdateMethodEventHandler = null;

        public MethodWidget()
        {
            // Builds the XAML buttons and placeholder before any other member touches them.
            InitializeComponent();

            IsMethodAborted = false;
            _TempDictionary = new Dictionary<String, Object>();
        }

        /// <summary>
        /// Supplies a controller bound to the device and container, or null when no device is set.
        /// </summary>
        protected override IWidgetController CreateDeviceWidget()
        {
            if (this.Device != null)
                return new MethodWidgetController(this.Device, this.Container);
            return null;
        }

        /// <summary>
        /// Forwards the close notice to the page on screen only. Pages visited earlier are not
        /// told.
        /// </summary>
        public void WidgetClosing() 
        {
            if (null != _CurrentPage && null != _CurrentPage.Value && null != _CurrentPage.Value.Page)
            {
                _CurrentPage.Value.Page.WidgetClosing();
            }
        }

        public override void Initialize()
        {
            base.Initialize();
            // The cast gives null rather than throwing when Definition is not a
            // MethodWidgetDefinition.
            this.MethodWidgetDefinition = this.Definition as MethodWidgetDefinition;
            this.ApplyLabels();
        }
        // Supports the different languages
        private void ApplyLabels()
        {
            this.btnBack.Content = this.Controller.ResourceProvider.GetString("Back");
            this.btnNext.Content = this.Controller.ResourceProvider.GetString("Next");
            this.btnFinish.Content = this.Controller.ResourceProvider.GetString("Finish");
            this.btnCancel.Content = this.Controller.ResourceProvider.GetString("Cancel");
            this.btnHome.Content = this.Controller.ResourceProvider.GetString("Home");
        }

        /// <summary>
        /// Fills the page list and shows the first page, then calls callback with null. When no
        /// default path is set, the first page named in "OptionFlow" is built only to ask for a
        /// path name through GetFlow, and the rest runs in the GetFlow callback. If "OptionFlow" is
        /// missing, or anything throws, callback is never called.
        /// </summary>
        public void ChooseOrLoadMethodPath(GenericCallback callback)
        {
            try
            {
                if (string.IsNullOrEmpty(this.MethodWidgetDefinition.DefaultMethodPath))
                {                  
                    MethodPathDefinition methodPathDefinition = GetMethodPath("OptionFlow");
                    if (null != methodPathDefinition)
                    {
                        // First() throws on an empty "OptionFlow" path, and the catch below logs
                        // it.
                        MethodPageNameDefinition methodPathNameDefinition = methodPathDefinition.Children.First() as MethodPageNameDefinition;
                        MethodPageDefinition methodPageDefinition = this.MethodWidgetDefinition.View.GetElement(methodPathNameDefinition.Name) as MethodPageDefinition;
                        Type wizardPageloader = SOLRELIO.Util.TypeLoader.LoadType(methodPageDefinition.Type);
                        IMethodPage Page = Activator.CreateInstance(wizardPageloader) as IMethodPage;
                        Page.Controller = this.Controller;
                        Page.GetFlow(delegate(object callbackPath)
                        {
                            this.AddMethodPath(callbackPath.ToString());
                            this.Controller.Initialize();
                            this.BuildLayout();
                            // Runs after BuildLayout here but before it in the default branch.
                            // Load sets LastPage when the head page is marked IsLast, so this Init
                            // replaces LastPage here, while in the default branch LastPage stands.
                            this.SetButtonState(MethodPageButtonState.Init);

                            callback(null);
                        });
                    }
                }
                else
                {
                    this.AddMethodPath(this.MethodWidgetDefinition.DefaultMethodPath);
                    this.Controller.Initialize();
                    this.SetButtonState(MethodPageButtonState.Init);
                    this.BuildLayout();
                    callback(null);
                }
            }
            catch (Exception ex)
            {
                Log.Error("Exception at ChooseOrLoadMethodPath : " + ex.Message);
            }
        }

        /// <summary>
        /// Records the name, then appends each page of the path in order. Names already in the list
        /// and names with no page definition in the view are skipped by AddLast.
        /// </summary>
        public void AddMethodPath(String pathName)
        {
            this._CurrentMethodPath = pathName;
            MethodPathDefinition pathDefinition = GetMethodPath(pathName);

            if (pathDefinition != null)
            {
                foreach (MethodPageNameDefinition pageName in pathDefinition.Children)
                {
                    this.AddLast(pageName.Name);
                }
            }
        }

        /// <summary>
        /// Removes each page named in the current path. Pages added from other paths stay in the
        /// list.
        /// </summary>
        public void RemoveCurrentMethodPath()
        {
            MethodPathDefinition pathDefinition = GetMethodPath(_CurrentMethodPath);

            if (pathDefinition != null)
            {
                foreach (MethodPageNameDefinition pageName in pathDefinition.Children)
                {
                    this.RemovePage(pageName.Name);
                }
            }
        }

        /// <summary>
        /// Same as RemoveCurrentMethodPath for a named path. It does not change CurrentMethodPath.
        /// </summary>
        public void RemoveMethodPath(String name)
        {
            MethodPathDefinition pathDefinition = GetMethodPath(name);

            if (pathDefinition != null)
            {
                foreach (MethodPageNameDefinition pageName in pathDefinition.Children)
                {
                    this.RemovePage(pageName.Name);
                }
            }
        }

        /// <summary>
        /// Returns null at the first level that is missing or of another type: the "methodPaths"
        /// element, the collection, or the named path.
        /// </summary>
        private MethodPathDefinition GetMethodPath(String pathName)
        {
            if (!this.Definition.ContainsElement("methodPaths"))
            {
                return null;
            }

            MethodPathCollectionDefinition pathCollectionDefinition = this.Definition.GetElement("methodPaths") as MethodPathCollectionDefinition;

            if (pathCollectionDefinition == null)
            {
                return null;
            }

            MethodPathDefinition pathDefinition = pathCollectionDefinition.GetElement(pathName) as MethodPathDefinition;

            return pathDefinition;
        }

        private void BuildLayout()
        {
            this.FirstPage();
        }

        /// <summary>
        /// Returns null when the view has no MethodPageDefinition under that name. The node starts
        /// with no view and no page, so Load builds both on its first visit.
        /// </summary>
        private PageNode CreatePageNode(String name)
        {
            MethodPageDefinition pageDefinition = this.MethodWidgetDefinition.View.GetElement(name) as MethodPageDefinition;

            PageNode pageNode = null;
            if (pageDefinition != null)
            {
                pageNode = new PageNode() { Definition = pageDefinition };
            }

            return pageNode;
        }

        // Add the page
        public void AddLast(String name)
        {
            PageNode pageNode = this.CreatePageNode(name);
            // Checks duplicates by definition name, so adding "A" twice leaves one node.
            if (pageNode != null 
                && _PageList.Where(PL => PL.Definition.Name.Equals(pageNode.Definition.Name)).FirstOrDefault() == null)
                this._PageList.AddLast(pageNode);
        }

        /// <summary>
        /// LinkedList.Remove(T) removes the first node that holds that PageNode.
        /// </summary>
        public void RemovePage(String name)
        {
            PageNode pageNode = this.GetPageNode(name);
            if (pageNode != null)
                this._PageList.Remove(pageNode);
        }

        /// <summary>
        /// Only empties the list. The pages are not disposed here, unlike in Dispose, and
        /// _CurrentPage keeps its node.
        /// </summary>
        public void RemoveAllPages()
        {
            if (null != _PageList)
            {
                _PageList.Clear();
            }
        }

        // Name matching
        private LinkedListNode<PageNode> GetNode(String name)
        {
            LinkedListNode<PageNode> node = this._PageList.First;

            while (node != null)
            {
                if (node.Value.Definition.Name == name)
                {
                    break;
                }
                node = node.Next;
            }

            return node;
        }

        public PageNode GetPageNode(String name)
        {
            PageNode pageNode = null;

            LinkedListNode<PageNode> node = this.GetNode(name);
            if (node != null)
            {
                pageNode = node.Value;
            }

            return pageNode;
        }

        /// <summary>
        /// Does nothing when the anchor name is missing. It builds a fresh PageNode from the view,
        /// so a name already in the list can appear twice.
        /// </summary>
        public void AddPageAfter(String after, String name)
        {
            LinkedListNode<PageNode> node = this.GetNode(after);
            if (node == null)
            {
                return;
            }
            PageNode pageNode = this.CreatePageNode(name);
            this._PageList.AddAfter(node, pageNode);
        }

        // Add the first page
        public void AddFirst(String name)
        {
            PageNode pageNode = GetPageNode(name);
            this._PageList.AddFirst(pageNode);
            this.SetButtonState(MethodPageButtonState.Init);
        }

        public void AddNext(String name)
        {
            // The name must already be in the list, because GetNode's result is dereferenced
            // directly. The found PageNode is inserted again right after the current page.
            PageNode pageNode = this.GetNode(name).Value;
            this._PageList.AddAfter(this._CurrentPage, pageNode);
        }

        public void AddBefore(String name)
        {
            // Inserts the existing PageNode of that name before the current page. It needs a
            // current page to be set.
            PageNode pageNode = GetPageNode(name);
            this._PageList.AddBefore(this._CurrentPage, pageNode);
        }

        /// <summary>
        /// Both names must be in the list. pagetoAdd's PageNode is placed again before page.
        /// </summary>
        public void AddPageBefore(String page, String pagetoAdd)
        {
            LinkedListNode<PageNode> node = GetNode(page);
            if (node != null)
            {
                PageNode pageNode = this.GetNode(pagetoAdd).Value;
                if (pageNode != null)
                    this._PageList.AddBefore(node, pageNode);
            }

        }

        // Go to the first page
        public void FirstPage()
        {
            if (this._PageList.Count > 0)
            {
                this.Load(this._PageList.First);
            }
        }

        public void GotoPage(String pageName)
        {
        }

        // Jump of UI
        private void Load(LinkedListNode<PageNode> newPage)
        {
            // A null target is how the ends of the list are handled, for example Back on the head
            // page, where Previous is null.
            if (newPage == null)
            {
                return;
            }

            if (_CurrentPage != null && null != _CurrentPage.Value && null != _CurrentPage.Value.Page)
            {
                // The old page gets Leave before the current node changes.
                _CurrentPage.Value.Page.Leave();
            }

            _CurrentPage = newPage;

            // A null Page means a first visit, or a page reset to be rebuilt. The view is created
            // only then and is reused on later visits.
            if (newPage.Value.Page == null)
            {
                newPage.Value.View = this.Device.ControlFactory.CreateControl(this.Controller, this, newPage.Value.Definition) as UIElement;
                if (!string.IsNullOrEmpty(newPage.Value.Definition.Type))
                {
                    // Definition.Type names the page class to load. Without it, the plain
                    // MethodPage is used.
                    Type wizardPageloader = SOLRELIO.Util.TypeLoader.LoadType(newPage.Value.Definition.Type);

                    newPage.Value.Page = Activator.CreateInstance(wizardPageloader) as IMethodPage;
                }
                else
                {
                    newPage.Value.Page = new MethodPage();
                }

                // All references are set before Enter, so Enter can reach the wizard, the
                // controller and its definition.
                newPage.Value.Page.Wizard = this;
                newPage.Value.Page.Controller = this.Controller;
                newPage.Value.Page.PageDefinition = newPage.Value.Definition;
                newPage.Value.Page.WizardContainer = this;
                newPage.Value.Page.Enter();
            }
            else
            {
                // Already initialized but passed back from a future page
                newPage.Value.Page.ReEnter();
            }
            
            // Only a page marked IsLast changes the buttons here. Other pages leave the buttons as
            // they were.
            if (newPage.Value.Definition.IsLast)
            {
                this.SetButtonState(MethodPageButtonState.LastPage);
            }

            this.WidgetPlaceHolder.Content = newPage.Value.View;
        }

        private void LoadFirstPage()
        {
            // Prefers a listed page marked IsFirst. Otherwise it scans every view child, casting
            // each to MethodPageDefinition, which throws for any other type. Each IsLast page
            // found is appended with no duplicate check, and _MethodCompletePage ends on the last
            // one appended.
            PageNode pageNode = this._PageList.Where(p => p.Definition.IsFirst).FirstOrDefault();

            if (null != pageNode)
            {
                this._MethodCompletePage = _PageList.Find(pageNode);
            }
            else
            {
                if (null != this.MethodWidgetDefinition)
                {
                    if (null != this.MethodWidgetDefinition.View)
                    {
                        foreach (Object element in this.MethodWidgetDefinition.View.Children)
                        {
                            MethodPageDefinition temPageDefinition = (MethodPageDefinition)element;

                            if (temPageDefinition.IsLast)
                            {
                                pageNode = CreatePageNode(temPageDefinition.Name);
                                _PageList.AddLast(pageNode);
                                this._MethodCompletePage = _PageList.Find(pageNode);
                            }
                        }
                    }             
                }
            }

            // Clearing Page makes Load build a fresh control and page and call Enter, not ReEnter.
            // If no IsFirst page is in the list and no view child has IsLast, _MethodCompletePage
            // is still null here and nothing is loaded.
            if (null != _MethodCompletePage)
            {
                _MethodCompletePage.Value.Page = null;
                this.Load(_MethodCompletePage);
            }
        }

        /// <summary>
        /// A null value is ignored, so the key keeps its old value instead of being cleared. Any
        /// other value replaces the old one.
        /// </summary>
        public void SetValue(String key, Object value)
        {
            if (value != null)
            {
                Log.Debug("Method : SetValue key: " + key);
                this._TempDictionary[key] = value;
            }
        }

        /// <summary>
        /// Returns null for an absent key, the same as for a stored null, which SetValue never
        /// stores.
        /// </summary>
        public Object GetValue(string key)
        {
            Object returnValue = null;
            this._TempDictionary.TryGetValue(key, out returnValue);
            return returnValue;
        }

        /// <summary>
        /// Pages may call this from a worker thread. Dispatcher.Invoke runs the change on the UI
        /// thread and waits for it to finish.
        /// </summary>
        public void SetButtonState(MethodPageButtonState methodPageButtonState)
        {
            if (!this.Dispatcher.CheckAccess())
            {
                this.Dispatcher.Invoke((System.Action)delegate()
                {
                    this.ButtonState(methodPageButtonState);
                });
            }
            else
            {
                this.ButtonState(methodPageButtonState);
            }
        }

        /// <summary>
        /// Each state sets only the properties it lists, and the rest keep their last values. For
        /// example, Wait leaves Home as it was, and Init hides Cancel without touching its
        /// IsEnabled.
        /// </summary>
        private void ButtonState(MethodPageButtonState methodPageButtonState)
        {
            switch (methodPageButtonState)
            {
                case  MethodPageButtonState.None:
                    break;

                case  MethodPageButtonState.Init:
                    this.btnBack.Visibility = Visibility.Visible;
                    this.btnBack.IsEnabled = false;
                    this.btnNext.Visibility = Visibility.Visible;
                    this.btnNext.IsEnabled = true;
                    this.btnFinish.Visibility = Visibility.Collapsed;
                    this.btnCancel.Visibility = Visibility.Collapsed;
                    this.btnHome.Visibility = Visibility.Visible;
                    this.btnHome.IsEnabled = false;
                    break;

                case MethodPageButtonState.Wait :
                    this.btnBack.Visibility = Visibility.Collapsed;
                    this.btnNext.Visibility = Visibility.Visible;
                    this.btnNext.IsEnabled = false;
                    this.btnFinish.Visibility = Visibility.Collapsed;
                    this.btnCancel.Visibility = Visibility.Visible;
                    this.btnCancel.IsEnabled = true;
                    break;

                // The states set when a test or save ends open navigation again as Ready does.
                case MethodPageButtonState.Start:
                case MethodPageButtonState.Finished:
                case MethodPageButtonState.TestEnd:
                case MethodPageButtonState.DefaultFlagMask:
                case MethodPageButtonState.StopEnabled:
                case MethodPageButtonState.Ready :
                    this.btnBack.Visibility = Visibility.Visible;
                    this.btnBack.IsEnabled = true;
                    this.btnNext.Visibility = Visibility.Visible;
                    this.btnNext.IsEnabled = true;
                    this.btnFinish.Visibility = Visibility.Collapsed;
                    this.btnHome.Visibility = Visibility.Visible;
                    this.btnHome.IsEnabled = true;
                    break;

                case MethodPageButtonState.Assay:
                    this.btnBack.Visibility = Visibility.Collapsed;
                    this.btnNext.Visibility = Visibility.Visible;
                    this.btnNext.IsEnabled = true;
                    this.btnFinish.Visibility = Visibility.Collapsed;
                    this.btnCancel.Visibility = Visibility.Visible;
                    this.btnCancel.IsEnabled = true;
                    break;

                case MethodPageButtonState.LastPage:
                    this.btnBack.Visibility = Visibility.Visible;
                    this.btnBack.IsEnabled = false;
                    this.btnNext.Visibility = Visibility.Visible;
                    this.btnNext.IsEnabled = false;
                    this.btnHome.Visibility = Visibility.Collapsed;
                    this.btnHome.IsEnabled = false;
                    this.btnFinish.Visibility = Visibility.Visible;
                    this.btnFinish.IsEnabled = true;
                    break;

                // Changes only IsEnabled, so Cancel stays visible or hidden as before.
                case MethodPageButtonState.DisableCancel:
                    this.btnCancel.IsEnabled = false;
                    break;

                // The states set when a test or save starts block navigation as DisableNavigation
                // does.
                case MethodPageButtonState.Run:
                case MethodPageButtonState.Stop:
                case MethodPageButtonState.TestStarted:
                case MethodPageButtonState.ButtonDisable:
                case MethodPageButtonState.StopSaveSettingsEnabled:
                case MethodPageButtonState.DisableNavigation:
                    this.btnBack.IsEnabled = false;
                    this.btnNext.IsEnabled = false;
                    this.btnHome.IsEnabled = false;
                    break;

                // The button flags (Back, Next, Cancel, Finish, combined with '|') show and enable
                // the buttons they name and hide the others of the four; the Enable flags show and
                // enable the one button they name and leave the rest.
                default:
                    Button[] buttons = { this.btnBack, this.btnNext, this.btnCancel, this.btnFinish };
                    MethodPageButtonState[] flags = { MethodPageButtonState.Back | MethodPageButtonState.EnableBack,
                        MethodPageButtonState.Next | MethodPageButtonState.EnableForward,
                        MethodPageButtonState.Cancel | MethodPageButtonState.EnableCancel, MethodPageButtonState.Finish };
                    bool hideOthers = (methodPageButtonState & (MethodPageButtonState.BackNext | MethodPageButtonState.Cancel | MethodPageButtonState.Finish)) != 0;
                    for (int index = 0; index < buttons.Length; index++)
                    {
                        // Any shared bit counts as a match, not a full match. So Back alone, or
                        // EnableBack alone, shows and enables Back.
                        if ((methodPageButtonState & flags[index]) != 0)
                        {
                            buttons[index].Visibility = Visibility.Visible;
                            buttons[index].IsEnabled = true;
                        }
                        else if (hideOthers)
                        {
                            buttons[index].Visibility = Visibility.Collapsed;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Turns Next back on after OnNextClick turned it off, then shows the next node. After the
        /// last node, it goes back to the head. Here Find(FirstOrDefault()) gives the head node
        /// itself. The head's Page is cleared, so the head gets a new page object and Enter rather
        /// than ReEnter. It needs a current page to be set.
        /// </summary>
        public void LoadNextCallbackHandler()
        {
            this.btnNext.IsEnabled = true;
            if (_CurrentPage.Next != null)
                Load(_CurrentPage.Next);
            else
            {
                if (this._PageList != null && this._PageList.Count > 0)
                {
                    PageNode pageNode = this._PageList.FirstOrDefault();
                    if (pageNode != null)
                    {
                        LinkedListNode<PageNode> listNode = this._PageList.Find(pageNode);
                        listNode.Value.Page = null;
                        this.Load(listNode);
                    }
                }
            }
        }

        /// <summary>
        /// Same as a Next click, but without disabling Next. It lets code outside the button start
        /// the advance.
        /// </summary>
        public void LoadNextCallHandler()
        {
            if (null != _CurrentPage && null != _CurrentPage.Value && null != _CurrentPage.Value.Page)
            {
                _CurrentPage.Value.Page.OnNext(LoadNextCallbackHandler);
            }
        }

        public void OnMethodCancel()
        {
            // OnCancel also gets LoadNextCallbackHandler. If the page calls it during OnCancel,
            // the wizard moves first, and the branch below then starts from the new current page.
            if (null != _CurrentPage && null != _CurrentPage.Value && null != _CurrentPage.Value.Page)
            {
                _CurrentPage.Value.Page.OnCancel(LoadNextCallbackHandler);
            }

            if (_IsCustomMethodAbort)
            {
                if (this._PageList != null && this._PageList.Count > 0)
                {
                    PageNode pageNode = this._PageList.FirstOrDefault();
                    if (pageNode != null)
                    {
                        this._CurrentPage = this._PageList.Find(pageNode);
                        // The head keeps its Page, so Load calls ReEnter on it.
                        this.Load(this._CurrentPage);
                    }

                }
            }
            else
            {
                if (this.IsMethodAborted)            
                    this.Load(_CurrentPage.Next);            
                else
                {
                    LoadFirstPage();                 
                }
            }
        }

        /// <summary>
        /// OnBack gets no callback, so the move back does not wait for the page. On the head page,
        /// Previous is null and the view stays.
        /// </summary>
        private void OnBackClick(object sender, RoutedEventArgs e)
        {
            if (null != _CurrentPage && null != _CurrentPage.Value && null != _CurrentPage.Value.Page)
            {
                _CurrentPage.Value.Page.OnBack();
            }

            this.Load(_CurrentPage.Previous);
        }

        private void OnNextClick(object sender, RoutedEventArgs e)
        {
            // Turned off to block repeat clicks. Only LoadNextCallbackHandler turns it back on, so
            // Next stays off if the page never calls back or no page is shown.
            this.btnNext.IsEnabled = false;
            if (null != _CurrentPage && null != _CurrentPage.Value && null != _CurrentPage.Value.Page)
            {
                _CurrentPage.Value.Page.OnNext(LoadNextCallbackHandler);
            }
        }

        /// <summary>
        /// Finish also advances through LoadNextCallbackHandler. On a page with no next node, this
        /// starts over from a rebuilt head page.
        /// </summary>
        private void OnFinishClick(object sender, RoutedEventArgs e)
        {
            if (null != _CurrentPage && null != _CurrentPage.Value && null != _CurrentPage.Value.Page)
            {
                _CurrentPage.Value.Page.OnFinish(LoadNextCallbackHandler);
            }
        }
        // Cancel button callback
        private void OnCancelClick(object sender, RoutedEventArgs e)
        {
            OnMethodCancel();        
        }    
        // Home button callback
        private void OnHomeClick(object sender, RoutedEventArgs e)
        {
            OnMethodCancel();
        }

        /// <summary>
        /// Adds the page name to the shared "LinearFlow" path definition itself, then appends the
        /// page. A name already in that path is skipped. The path keeps the name even when AddLast
        /// skips it because it is already listed or has no view definition.
        /// </summary>
        public void AddDynamicPath(String methodPath)
        {
            MethodPathDefinition methodPathDefinition = GetMethodPath("LinearFlow");
            if (null != methodPathDefinition)
            {
                MethodPageNameDefinition pageNameDefinition = new MethodPageNameDefinition()
                {
                    Name = methodPath
                };

                if (methodPathDefinition.Children.Where(PD => PD.Name.Equals(methodPath)).FirstOrDefault() == null)
                {
                    methodPathDefinition.Children.Add(pageNameDefinition);
                    AddLast(pageNameDefinition.Name);
                }
            }
        }

        /// <summary>
        /// Strips names from the current path, not from "LinearFlow". It counts down to index 1, so
        /// the first name stays. For example, children [A, B, C] lose C, then B. Removing from the
        /// end keeps the lower indices valid. Each page is taken out of the list and the path
        /// together.
        /// </summary>
        public void RemoveDynamicPath()
        {
            MethodPathDefinition methodPathDefinition = GetMethodPath(_CurrentMethodPath);
            if (null != methodPathDefinition)
            {
                for (int index = methodPathDefinition.Children.Count - 1; index > 0; index--)
                {
                    MethodPageNameDefinition methodPageNameDefinition = methodPathDefinition.Children[index] as MethodPageNameDefinition;

                    _PageList.Remove(_PageList.Where(PL => PL.Definition.Name.Equals(methodPageNameDefinition.Name)).FirstOrDefault());

                    methodPathDefinition.Children.RemoveAt(index);
                }
            }
        }

        /// <summary>
        /// Passes the flag and subtitle to every subscriber. It does nothing when there are none.
        /// </summary>
        public void UpdateMethodEvent(bool isEnable, String subTitle = "")
        {
            if (null != _UpdateMethodEventHandler)
            {
                this._UpdateMethodEventHandler(isEnable, subTitle);
            }
        }

        /// <summary>
        /// Unhooks the button handlers and disposes every page node and every disposable shared
        /// value. It then removes the controller from the device, clears the placeholder and drops
        /// the references. base.Dispose runs last.
        /// </summary>
        protected override void Dispose(bool isDisposable)
        {
            if (isDisposable)
            {
                if (null != btnBack)
                {
                    btnBack.Click -= OnBackClick;
                }

                if (null != btnCancel)
                {
                    btnCancel.Click -= OnCancelClick;
                }

                if (null != btnFinish)
                {
                    btnFinish.Click -= OnFinishClick;
                }

                if (null != btnNext)
                {
                    btnNext.Click -= OnNextClick;
                }

                if (null != btnHome)
                {
                    btnHome.Click -= OnHomeClick;
                }

                if (null != _PageList)
                {
                    foreach (PageNode node in _PageList)
                    {
                        if (null != node)
                        {
                            node.Dispose();
                        }
                    }

                    _PageList.Clear();
                    _PageList = null;
                }

                if (null != _TempDictionary)
                {
                    foreach (var dictionary in _TempDictionary)
                    {
                        if (null != dictionary.Value)
                        {
                            IDisposable disposableObject = dictionary.Value as IDisposable;
                            if (null != disposableObject)
                            {
                                disposableObject.Dispose();
                            }

                            disposableObject = null;
                        }
                    }

                    _TempDictionary.Clear();
                    _TempDictionary = null;
                }

                if (null != this.Controller)
                {
                    // Only runs when a controller exists, and it expects Device to be set in that
                    // case.
                    this.Device.RemoveWidget(this.Controller);
                }

                this.WidgetPlaceHolder.Content = null;

                if (null != _CurrentPage)
                {
                    _CurrentPage = null;
                }

                if (null != _MethodCompletePage)
                {
                    _MethodCompletePage = null;
                }

                if (null != MethodWidgetDefinition)
                {
                    MethodWidgetDefinition = null;
                }              
            }

            base.Dispose(isDisposable);
        }
    }
}
