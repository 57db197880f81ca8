/*
 * Mutable description of a port holding a name, a description and an integer type; the constructor
 * starts them at empty strings and 0, so a fresh instance reads no null strings.
 */
using System;
using System.IO.Ports;

using SOLRELIO.Common;
using SOLRELIO.Network;

namespace SOLRELIO.Util
{
    public class PortInfo
    {
        private string _Name;
        private string _Description;
        private int _Type;

        /// <summary>
        /// Defaults give callers non-null strings even before anything is assigned.
        /// </summary>
        public PortInfo()
        {
            _Name = "";
            _Description = "";
            _Type = 0;
        }

        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                _Name = value;
            }
        }

        public string Description
        {
            get
            {
                return _Description;
            }
            set
            {
                _Description = value;
            }
        }

        public int Type
        {
            get
            {
                return _Type;
            }
            set
            {
                _Type = value;
            }
        }
    }
}
