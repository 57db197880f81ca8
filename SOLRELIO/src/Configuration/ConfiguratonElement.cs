using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Xml;
using System.Xml.Serialization;

using SOLRELIO.Util;

namespace SOLRELIO.Configuration
{
    /// <summary>
    /// Configuration Element. 
    /// </summary>
    [Serializable]
    public class ConfigurationElement : IConfigurationElement, IDisposable
    {
        /// <summary>
        /// The parent link is not serialized and has to be set again after deserialization.
        /// </summary>
        [NonSerialized]
        private IConfigurationElement _Parent;

        /// <summary>
        /// Name of the element.
        /// </summary>
        [ConfigXMLField("name")]
        public string Name { get; set; }

        [ConfigXMLField("includeIf")]
        public string IncludeIf { get; set; }

        [ConfigXMLField("launchModeIf")]
        public string LaunchModeIf { get; set; }

        [ConfigXMLField("privilegeIf")]
        public string PrivilegeIf { get; set; }

        /// <summary>
        /// Readonly.
        /// Returns the collection of the children.
        /// </summary>
        public ConfigurationElementCollection Children
        {
            get
            {
                // With OrderByIndex set, every read builds a new collection, so changes to it do
                // not reach the stored children.
                return GetChildren();
            }
        }

        /// <summary>
        /// Returns the parent of this element.
        /// </summary>
        public IConfigurationElement Parent
        {
            get
            {
                return _Parent;
            }
            set
            {
                _Parent = value;
            }
        }

        /// <summary>
        /// Depth of the element.
        /// </summary>
        public int Depth { get; set; }

        [ConfigXMLField("typeof")]
        public string TypeOf { get; set; }

        [ConfigXMLField("insertBefore")]
        public string InsertBefore { get; set; }

        [ConfigXMLField("insertAfter")]
        public string InsertAfter { get; set; }

        [ConfigXMLField("insertAtBeginning")]
        public bool InsertAtBeginning { get; set; }

        [ConfigXMLField("insertAtEnd")]
        public bool InsertAtEnd { get; set; }

        [ConfigXMLField("orderByIndex")]
        public bool OrderByIndex { get; set; }

        [ConfigXMLField("elementIndex")]
        public int ElementIndex { get; set; }

        [ConfigXMLField("label")]
        public string Label { get; set; }

        private bool _IsDefault = false;

        [ConfigXMLField("isDefault")]
        public bool IsDefault
        {
            get
            {
                return _IsDefault;
            }
            set
            {
                _IsDefault = value;
            }
        }

        [NonSerialized]
        private bool _ReadCollectionDirty = false;

        [NonSerialized]
        private ReadOnlyObservableConfigurationElementCollection _ReadOnlyCollection = null;

        private ConfigurationElementCollection _Children = null;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public ConfigurationElement()
        {
            InsertAfter = string.Empty;
            InsertBefore = string.Empty;
            InsertAtBeginning = false;
            InsertAtEnd = false;
            OrderByIndex = false;
            // -1 marks an element with no index set; under OrderByIndex such elements sort ahead
            // of indexed ones.
            ElementIndex = -1;
            _Children = new ConfigurationElementCollection();
        }

        /// <summary>
        /// This constructor takes the name of the element to be initialized.
        /// </summary>
        public ConfigurationElement(string elementName)
            : this()
        {
            // A named element needs a non-empty name because children are looked up by it.
            Guard.StringNotNullOrEmpty(elementName, "elementName");
            this.Name = elementName;
            OrderByIndex = false;
            ElementIndex = -1;
        }

        /// <summary>
        /// Removes the element at the given position.
        /// </summary>
        /// <param name="position">
        /// A valid index to identify an element of the list.
        /// </param>
        public void RemoveElement(int position)
        {
            // Throws when position is out of range. This removal works by position rather than by
            // name.
            _Children.RemoveAt(position);
            _ReadCollectionDirty = true;
        }

        /// <summary>
        /// Gets the child elements.
        /// </summary>
        /// <returns>A collection of Children.</returns>
        public virtual ConfigurationElementCollection GetChildren()
        {
            if (!OrderByIndex)
            {
                if (_ReadCollectionDirty || _ReadOnlyCollection == null)
                {
                    // The read-only view is rebuilt lazily after a change, but callers receive the
                    // live _Children collection and not this view.
                    _ReadOnlyCollection = ReadOnlyObservableConfigurationElementCollection.ToReadOnlyCollection(_Children);
                    _ReadCollectionDirty = false;
                }
                return _Children;
            }
            else
                return GetOrderedChildrenCollection();
        }

        protected virtual ConfigurationElementCollection GetOrderedChildrenCollection()
        {
            // The orderby is stable, so children with equal ElementIndex keep their insertion
            // order.
            var list = from item in this._Children
                       orderby item.ElementIndex
                       select item;
            ConfigurationElementCollection children = new ConfigurationElementCollection();
            foreach (IConfigurationElement e in list)
            {
                children.Add(e);
            }

            return children;
        }

        /// <summary>
        /// Gets the specified child on the basis of the name.
        /// </summary>
        public IConfigurationElement GetElement(string elementName)
        {
            Guard.StringNotNullOrEmpty(elementName, "elementName");
            IConfigurationElement element = null;
            // Returns null both for a missing name and for an element after Dispose.
            if (this._Children != null && _Children.Contains(elementName))
                element = _Children[elementName];
            return element;

        }

        /// <summary>
        /// Checks if the configurationElement contains the specified child.
        /// </summary>
        /// <param name="elementName">The name of child element.</param>
        /// <returns>True if, the collection contains the specified element.</returns>
        public bool ContainsElement(string elementName)
        {
            Guard.StringNotNullOrEmpty(elementName, "elementName");
            return _Children.Contains(elementName);
        }

        /// <summary>
        /// Removes the specific element on the basis of the name of the element.
        /// </summary>
        /// <param name="elementName">The name of the element.</param>
        public void RemoveElement(string elementName)
        {
            Guard.StringNotNullOrEmpty(elementName, "elementName");
            if (ContainsElement(elementName))
            {
                IConfigurationElement element = _Children[elementName];
                RemoveElement(element);
            }
        }

        /// <summary>
        /// Removes the specified configurationElement.
        /// </summary>
        /// <param name="configurationElement">A valid instance of IConfigurationElement.</param>
        public void RemoveElement(IConfigurationElement configurationElement)
        {
            Guard.ArgumentNotNull(configurationElement, "configurationElement");
            // Removes by name, so any child with the same name goes, even if it is a different
            // instance.
            if (ContainsElement(configurationElement.Name))
            {
                _Children.Remove(configurationElement.Name);
                _ReadCollectionDirty = true;
            }
        }

        /// <summary>
        /// Gets the number of elements contained in the collection.
        /// </summary>
        public int GetElementCount()
        {
            return _Children.Count;
        }

        /// <summary>
        /// Adds the configuration element to the collection.
        /// </summary>
        /// <param name="configurationElement">A valid instance of IConfigurationElement to be added.</param>
        public void AddElement(IConfigurationElement configurationElement)
        {
            Guard.ArgumentNotNull(configurationElement, "configurationElement");
            // A second add with an existing name replaces the old child, and the new element takes
            // over the old one's children.
            _ReadCollectionDirty = true;
            if (_Children.Contains(configurationElement.Name))
            {
                IConfigurationElement oldElement = _Children[configurationElement.Name];

                //destroy the old element
                RemoveElement(configurationElement);

                //set the children of the old element in the new element
                if (configurationElement is ConfigurationElement && oldElement is ConfigurationElement)
                {
                    ConfigurationElement ce = configurationElement as ConfigurationElement;
                    ConfigurationElement oldElem = oldElement as ConfigurationElement;
                    // The child collection itself is shared, not copied; the old element still
                    // refers to it.
                    ce._Children = oldElem._Children;
                }
                else
                {
                    // Both elements must be ConfigurationElement instances to carry the children
                    // over; otherwise the old children are dropped.
                    Debug.Assert(false); // It should never happen.
                }
            }
            // Replacement adds at the end, so the replaced child loses its original position.
            _Children.Add(configurationElement);
        }

        public void InsertElement(int index, IConfigurationElement configElement)
        {
            _ReadCollectionDirty = true;
            // No duplicate-name check is made here; a repeated name is handled by the collection's
            // own Insert.
            _Children.Insert(index, configElement);
        }

        /// <summary>
        /// Overriden ToString().
        /// </summary>
        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Overrides GetHashCode().
        /// </summary>
        public override int GetHashCode()
        {
            // Throws when Name is null, even though Equals allows a null Name.
            return this.Name.GetHashCode();
        }

        /// <summary>
        /// Overrides Equals().
        /// </summary>
        /// <param name="obj">Object to check with.</param>
        /// <returns>Returns true if the Objects are same.</returns>
        public override bool Equals(object obj)
        {
            // An element with a null Name is never equal to anything, itself included.
            if (this.Name == null)
                return false;
            ConfigurationElement elem = obj as ConfigurationElement;
            if (elem == null)
                return false;
            return this.Name.Equals((obj as ConfigurationElement).Name);
        }

        public virtual void Initialize()
        {
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposing the children disposes the whole subtree beneath them, including any children
        /// carried over by AddElement.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_Children != null)
                {
                    _Children.Dispose();
                    _Children = null;
                }
                if (_ReadOnlyCollection != null)
                {
                    _ReadOnlyCollection.Dispose();
                    _ReadOnlyCollection = null;
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Abstract class Section.    
    /// </summary>
    /// <example>
    /// <title>Creating a section</title>
    /// <para>
    /// The below section implements the Section abstract class and overrides it's consuming method.
    /// </para>
    /// <code>
    /// <![CDATA[
    /// public namespace MyNamespace
    /// {
    ///     public class MySampleSection : Section
    ///     {
    ///         #region "Constructor.."
    ///         /// <summary>
    ///         /// ctor.
    ///         /// </summary>
    ///         /// <param name="name">Name of the section.</param>
    ///         public MySampleSection(string name, IConfiguration config):base(name)
    ///         {
    ///             _Configuration = config;
    ///         }
    ///         #endregion
    ///         
    ///         #region Process Member.
    ///         /// <summary>
    ///         /// Implementation of the Process method.
    ///         /// </summary>
    ///         /// <param name="reader">The reader to process.</param>
    ///         public override void Process(ConfigXmlReader reader)
    ///         {   
    ///             //Sample code.
    ///             while (reader.Read())
    ///             {
    ///                 if (reader.NodeType == XmlNodeType.Element)
    ///                 {
    ///                     if (reader.Name == NAME)
    ///                     {
    ///                         string str = reader.ReadElementString();
    ///                     }
    ///                 }
    ///             }
    ///         }
    ///         #endregion
    ///     }///End of class.
    /// }///End of namespace.
    /// ]]>
    /// </code>
    /// </example>
    public abstract class Section : ConfigurationElement, ISection
    {

        /// <summary>
        /// Configuration instance.
        /// </summary>
        [NonSerialized]
        protected IConfiguration _Configuration;

        #region "ISection Member"
        /// <summary>
        /// Abstract Method.
        /// To be implemented by the concrete implementor.
        /// </summary>
        /// <param name="reader">The reader to process.</param>
        public abstract void Process(ConfigXmlReader reader);
        #endregion

        /// <summary>
        /// ctor.
        /// </summary>
        /// <param name="name">Name of the Configuration Section.</param>
        public Section(string name, IConfiguration configuration):base(name)
        {
            // The configuration reference is not serialized and is null after deserialization
            // until set again.
            _Configuration = configuration;
        }

    }
}
