// Publisher kind of a widget of the SOLRELIO framework, written from its callers.
namespace SOLRELIO.Infrastructure
{
    /// <summary>
    /// Who publishes a widget (<see cref="WidgetInfo.PublishOwner"/>).
    /// </summary>
    public enum PublishType
    {
    }
}
