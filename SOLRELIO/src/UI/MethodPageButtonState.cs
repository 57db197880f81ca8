using System;

namespace SOLRELIO.UI
{
    /// <summary>
    /// States of the navigation buttons of a wizard; each member is a flag of its own.
    /// </summary>
    [Flags]
    public enum MethodPageButtonState
    {
        None = 0,
        Init = 1 << 0,
        Wait = 1 << 1,
        Ready = 1 << 2,
        Assay = 1 << 3,
        LastPage = 1 << 4,
        DisableCancel = 1 << 5,
        DisableNavigation = 1 << 6,
        Back = 1 << 7,
        Next = 1 << 8,
        Cancel = 1 << 9,
        Finish = 1 << 10,
        BackNext = Back | Next,
        EnableBack = 1 << 11,
        EnableForward = 1 << 12,
        EnableCancel = 1 << 13,
        ButtonDisable = 1 << 14,
        DefaultFlagMask = 1 << 15,
        Run = 1 << 16,
        Start = 1 << 17,
        Stop = 1 << 18,
        Finished = 1 << 19,
        StopEnabled = 1 << 20,
        StopSaveSettingsEnabled = 1 << 21,
        TestStarted = 1 << 22,
        TestEnd = 1 << 23,
    }
}
