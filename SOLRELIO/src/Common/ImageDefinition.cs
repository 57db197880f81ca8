/*
 * Configures an image control by its XML-bound image source.
 */
using System;

using SOLRELIO.Configuration;
namespace SOLRELIO.Common
{
    [Serializable]
    public class ImageDefinition : ControlDefinition
    {
        #region variable
        [ConfigXMLField("imageSource")]
        public string ImageSource { get; set; }

        #endregion

        public ImageDefinition()
        {
            // NavigationEvent, inherited from ControlDefinition, starts off for images.
            this.NavigationEvent = false;
        }

    }
}
