namespace SOLRELIO.UI
{
    /// <summary>
    /// A control that holds child controls (layouts, tabs and widgets).
    /// </summary>
    public interface IContainerControl
    {
        ControlCollection ControlList { get; set; }
    }
}
