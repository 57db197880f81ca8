using System;
using SOLRELIO.Common;
using SOLRELIO.Network;

namespace SOLRELIO.Localization
{
    /// <summary>
    /// Formats a device value for display (base class <see cref="FormatterBase"/>).
    /// </summary>
    public interface IValueFormatter : IDisposable
    {
        FormatterDefinition Definition { get; set; }
        IDevice Device { get; set; }

        void Initialize();
        string Format(object value, string formatString);
    }
}
