/*
 * Holds the identity, contact, address and device fields of a test record as plain settable
 * properties; nothing is validated or computed, so any string may be null and Date starts as
 * DateTime.MinValue.
 */
using System;

namespace ZALREVAN_UIP.Control
{
    #region TestDetails
    public class TestDetails
    {
	public string Name { get; set; }
        public DateTime Date { get; set; }
        public string Department { get; set; }
        public string Company { get; set; }
        public string AddressLineOne { get; set; }
        public string AddressLineTwo { get; set; }
        public string AddressLineThree { get; set; }
        public string AddressLineFour { get; set; }
        public string Telephone { get; set; }
        public string Email { get; set; }
        public string PlantTag {get;set; }
        public string ActuatorType { get; set; }
        public string Serialnumber { get; set; }
        public string Version { get; set; }
    }
    #endregion
}
