/*
 * Configuration element for a HART command, adding a Number bound to the "number" config field and
 * a map from integer codes to ErrorDefinition entries; ExprCommandDefinition adds nothing to
 * ConfigurationElement.
 */
using System.Collections.Generic;
using SOLRELIO.Configuration;
using SOLRELIO.Common;


namespace SOLRELIO.FDI
{
    public class  HartCommandDefinition : CommandDefinition
    {
        Dictionary<int, ErrorDefinition> _CommandStatus = new Dictionary<int, ErrorDefinition>();        
        private string _Number;

        [ConfigXMLField("number")]
        public string Number
        {
            get { return _Number; }
            set { _Number = value; }
        }
        
        public Dictionary<int, ErrorDefinition> CommandStatus
        {
            get { return _CommandStatus; }
            set { _CommandStatus = value; }
        }

        protected override void Dispose(bool disposable)
        {
            if (disposable)
            {
                if (_CommandStatus != null)
                {
                    _CommandStatus.Clear();
                    // After disposal CommandStatus returns null, since the map is dropped as well
                    // as cleared.
                    _CommandStatus = null;
                }
            }
            base.Dispose(disposable);
        }
    }
    public class ExprCommandDefinition : ConfigurationElement
    {
    }
}
