/*
 * Serializable control definition subclasses that mostly differ only in the defaults their
 * constructors give the inherited TypeOf and ShowUnit members. Base constructors run before
 * derived ones. A subclass default such as WaveLabelDefinition's ShowUnit = true is therefore
 * inherited by GradientWaveLabelDefinition, and WaveDateDefinition can set its own TypeOf on top
 * of WaveControlDefinition. Classes whose constructors are empty keep whatever their base classes
 * assign. CheckControlDefinition adds a Checked value that also records whether it was ever
 * assigned.
 */
using System;
using SOLRELIO.Configuration;

namespace SOLRELIO.Common
{

    [Serializable]
    public class DateDefinition : ControlDefinition
    {

        public DateDefinition()
        {
            TypeOf = "Date";
        }
    }

    [Serializable]
    public class LabelWithValueDefinition : ControlDefinition
    {

        public LabelWithValueDefinition()
        {
            TypeOf = "Text";
        }
    }

    [Serializable]
    public class TextDefinition : ControlDefinition
    {
        public TextDefinition()
        {
            TypeOf = "Text";
        }

    }

    [Serializable]
    public class ValueTextDefinition : ControlDefinition
    {
        public ValueTextDefinition()
        {
            TypeOf = "Text";
        }

    }

    [Serializable]
    public class TextUnitDefinition : ControlDefinition
    {
        public TextUnitDefinition()
        {
            ShowUnit = true;
            TypeOf = "TextUnit";
        }
    }

    [Serializable]
    public class WaveControlDefinition : ControlDefinition
    {

        public WaveControlDefinition()
        {


        }
    }
    [Serializable]
    public class AreaChartControlDefinition : ControlDefinition
    {
        public AreaChartControlDefinition()
        {


        }
    }

    [Serializable]
    public class WaveLabelDefinition : WaveControlDefinition
    {
        public WaveLabelDefinition()
        {
            // Runs after the WaveControlDefinition constructor; GradientWaveLabelDefinition gets
            // ShowUnit true from here without setting it itself.
            ShowUnit = true;

        }
    }

    [Serializable]
    public class GradientWaveLabelDefinition : WaveLabelDefinition
    {
        public GradientWaveLabelDefinition()
        {
        }
    }

    [Serializable]
    public class WaveDateDefinition : WaveControlDefinition
    {
        public WaveDateDefinition()
        {
            ShowUnit = true;
            TypeOf = "WaveDate";
        }
    }

    [Serializable]
    public class WaveTextDefinition : WaveControlDefinition
    {

        public WaveTextDefinition()
        {
            TypeOf = "Text";
            ShowUnit = true;
        }
    }


    [Serializable]
    public class WaveSelectDefinition : WaveControlDefinition
    {

        public WaveSelectDefinition()
        {
            TypeOf = "WaveSelect";
        }
    }

    [Serializable]
    public class WaveListDefinition : WaveControlDefinition
    {
        public WaveListDefinition()
        {
        }
    }

    [Serializable]
    public class PVWaveTextDefinition : WaveControlDefinition
    {
        public PVWaveTextDefinition()
        {
            ShowUnit = true;
        }
    }

    [Serializable]
    public class CheckControlDefinition : ControlDefinition
    {
        private bool _checked;
        [ConfigXMLField("checked")]
        public bool Checked
        {
            get
            {
                return _checked;
            }
            set
            {
                _checked = value;
                // Any assignment, including false, raises the flag, so a caller can tell an
                // explicit Checked = false from the untouched default.
                isChecked = true;
            }
        }
        /// <summary>
        /// Starts false and is only ever set to true by the Checked setter; nothing in this class
        /// resets it.
        /// </summary>
        public bool isChecked = false;
    }
}
