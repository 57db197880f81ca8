/*
 * Declares a disposable node of a configuration tree, with a name, a parent, a child collection, a
 * depth and an index, placement hints for insertion, and members to add, insert, find, count and
 * remove child elements.
 */
using System;

namespace SOLRELIO.Configuration
{
    /// <summary>
    /// An element of a configuration tree (implemented by <see cref="ConfigurationElement"/>).
    /// </summary>
    public interface IConfigurationElement : IDisposable
    {
        string Name { get; set; }
        IConfigurationElement Parent { get; set; }
        ConfigurationElementCollection Children { get; }
        int Depth { get; set; }
        int ElementIndex { get; set; }
        string InsertBefore { get; set; }
        string InsertAfter { get; set; }
        bool InsertAtBeginning { get; set; }
        bool InsertAtEnd { get; set; }

        void AddElement(IConfigurationElement configurationElement);
        void InsertElement(int index, IConfigurationElement configElement);
        bool ContainsElement(string elementName);
        IConfigurationElement GetElement(string elementName);
        int GetElementCount();
        /// <summary>
        /// The three overloads pick the element to remove by an int position, a string name or the
        /// element itself.
        /// </summary>
        void RemoveElement(int position);
        void RemoveElement(string elementName);
        void RemoveElement(IConfigurationElement configurationElement);
    }
}
