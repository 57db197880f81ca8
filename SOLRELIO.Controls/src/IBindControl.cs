using System;

namespace SOLRELIO.Controls
{
    /// <summary>
    /// IBindControl Interface
    /// </summary>
    public interface IBindControl
    {
        /// <summary>
        /// Control Name
        /// </summary>
        string ControlName { get; set; }

        /// <summary>
        /// Control Type
        /// </summary>
        ControlStyle ControlType { get; set; } 

        /// <summary>
        /// Control Label
        /// </summary>
        string ControlLabel { get; set; }

        /// <summary>
        /// Required for auto Initializing
        /// </summary>
        bool ControlInitializeRequired { get; set; }

        /// <summary>
        /// Auto initialization called by window loader
        /// </summary>
        void ControlInitialize();
    }

    /// <summary>
    /// Style of the slider controls
    /// </summary>
    public enum ControlStyle
    {
        /// <summary>
        /// Wave/TextUnit type control 
        /// </summary>
        Wave,
        /// <summary>
        /// Line type control 
        /// </summary>
        Line,
        /// <summary>
        /// Text unit type control 
        /// </summary>
        TextUnit,
        /// <summary>
        /// Backgroudn color is plain  
        /// </summary>
        Plain
    }


}
