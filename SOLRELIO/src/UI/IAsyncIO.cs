using System;

namespace SOLRELIO.UI
{
    /// <summary>
    /// Runs a screen's device reads and writes and hands the completions back to the screen (implemented by <see cref="UIAsyncIO"/>).
    /// </summary>
    public interface IAsyncIO : IDisposable
    {
    }
}
