namespace SOLRELIO.Infrastructure
{
    /// <summary>
    /// Who publishes a widget (<see cref="WidgetInfo.PublishOwner"/>).
    /// </summary>
    public enum PublishType
    {
    }
}
