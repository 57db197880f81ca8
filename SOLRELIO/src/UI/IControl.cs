using System;
using SOLRELIO.Common;
using SOLRELIO.Network;

namespace SOLRELIO.UI
{
    /// <summary>
    /// A control of a screen built from its definition.
    /// </summary>
    public interface IControl : IDisposable
    {
        ControlDefinition Definition { get; set; }
        IDevice Device { get; set; }
        IWidgetController Controller { get; set; }
        bool Enabled { get; set; }
        bool Visible { get; set; }

        void Initialize();
    }
}
