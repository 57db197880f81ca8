namespace SOLRELIO.Controls
{
    /// <summary>
    /// UpdateMethodEventHandler
    /// </summary>
    /// <param name="enable">Enable/Disable UpdateMethodControl</param>
    /// <param name="title">Pass title</param>
    public delegate void UpdateMethodEventHandler(bool enable, string title = "");        
}
