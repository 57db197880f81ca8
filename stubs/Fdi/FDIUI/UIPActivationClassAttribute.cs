// Stand-in for the FDI host's interfaces and data types, written from the plug-in's callers
// (not the host's own code): the attribute that marks a plug-in's start class.
using System;

namespace FDIUI
{
    /// <summary>
    /// Marks the class the host creates to start a user interface plug-in (a control that
    /// implements Fdi.Dtm.Ui.IDtmUiFunction).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class UIPActivationClassAttribute : Attribute
    {
    }
}
