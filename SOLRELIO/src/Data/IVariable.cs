using System;

namespace SOLRELIO.Data
{
    /// <summary>
    /// A device variable and its value (implemented by <see cref="Variable"/>).
    /// </summary>
    public interface IVariable : IDisposable
    {
        string Name { get; }
        object Value { get; }

        event ValueChangedDelegate ValueChanged;

        void Initialize();
        void Close();
        void UpdateValue(Object value);
        void UpdateValue(ItemValueResult valueResult);
        void FireValueChanged();
    }
}
