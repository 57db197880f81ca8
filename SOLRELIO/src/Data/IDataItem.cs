namespace SOLRELIO.Data
{
    /// <summary>
    /// A bindable item of a screen (implemented by <see cref="DataItem"/>).
    /// </summary>
    public interface IDataItem
    {
        string Name { get; }
        object UserValue { get; set; }
    }
}
