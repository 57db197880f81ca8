/*
 * Extends a button definition with an image source, keeping ButtonDefinition's defaults and its
 * Action fallback.
 */
using System;

using SOLRELIO.Configuration;

namespace SOLRELIO.Common
{
    [Serializable]
    public class ImageButtonDefinition : ButtonDefinition
    {
        [ConfigXMLField("imageSource")]
        public string ImageSource { get; set; }
    }
}
