/*
 * Named set of variables that keeps at most one variable per name: Add skips a variable whose name
 * is already present and Remove ignores names that are absent, so neither throws for duplicate or
 * missing entries.
 */
using System;
using SOLRELIO.Network;

namespace SOLRELIO.Data
{
    public class VariableGroup
    {
        private string _Name;

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        /// <summary>
        /// Visible only to subclasses; the constructor replaces this initial instance with a fresh
        /// one.
        /// </summary>
        protected VariableCollection _VariableCollection = new VariableCollection();

        public VariableGroup(string name)
        {
            Name = name;
            _VariableCollection = new VariableCollection();
        }

        public void Add(IVariable variable)
        {
            if (!_VariableCollection.Contains(variable.Name))
            {
                _VariableCollection.Add(variable);
            }
        }

        public void Remove(string itemName)
        {
            if (_VariableCollection.Contains(itemName))
            {
                _VariableCollection.Remove(itemName);
            }
        }
    }
}
