/*
 * Defines the XML-serializable preferences tree and the fixed option lists that go with it.
 * Preference is the root, with one child element per settings group; scalar settings in each group
 * map to XML attributes, and CommunicationSetting holds one list per protocol whose items share
 * the id, port and baud attributes of ProtocolSetting. The DPIBase-derived classes further down
 * are not part of that tree: each has a static factory that builds a fresh list of ID and Name
 * pairs on every call, and each property setter calls OnPropertyChanged.
 */
using System;
using System.Collections.Generic;
using System.Text;
using SOLRELIO.Core;
using SOLRELIO.Localization;
using SOLRELIO.Configuration;

namespace SOLRELIO.Data
{
    /// <summary>
    /// XmlRoot renames the root element, so a document to deserialize must start with Preferences,
    /// not Preference.
    /// </summary>
    [System.Xml.Serialization.XmlRootAttribute("Preferences")]
    public class Preference : IDisposable
    {
        /// <summary>
        /// Each group is an element named after its property; a group absent from the XML stays
        /// null after deserialization, so readers must null-check it before using its values.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()]
        public AuditLogSetting AuditLogSetting { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()]
        public EMailSetting EMailSetting { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()]
        public GeneralSetting GeneralSetting { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()]
        public LanguageSetting LanguageSetting { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()]
        public ReportSetting ReportSetting { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()]
        public SchedulerSetting SchedulerSetting { get; set; }
        [System.Xml.Serialization.XmlElementAttribute()]
        public CommunicationSetting CommunicationSetting { get; set; }

        /// <summary>
        /// Dispose has an empty body: it releases nothing and leaves every settings group in place.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public class AuditLogSetting
    {
        [System.Xml.Serialization.XmlAttribute("maxSize")]
        public int MaxSize { get; set; }
    }

    public class EMailSetting
    {
        /// <summary>
        /// Server is an int rather than text, so the server attribute must parse as an integer or
        /// deserialization fails.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("server")]
        public int Server { get; set; }

        [System.Xml.Serialization.XmlAttribute("protocol")]
        public string Protocol { get; set; }
        [System.Xml.Serialization.XmlAttribute("userID")]
        public string UserID { get; set; }
        [System.Xml.Serialization.XmlAttribute("password")]
        public string Password { get; set; }
    }

    public class GeneralSetting
    {
        /// <summary>
        /// XmlSerializer reads these booleans by XML schema rules, so the attributes take true,
        /// false, 1 or 0; other text, such as True with a capital letter, fails deserialization.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("showOnlyDeviceSupportedByEIMlink")]
        public bool ShowOnlyDeviceSupportedByEIMlink { get; set; }
        [System.Xml.Serialization.XmlAttribute("showNetworkTreeCollapsedOnStartup")]
        public bool ShowNetworkTreeCollapsedOnStartup { get; set; }
        [System.Xml.Serialization.XmlAttribute("isDigitalIndicator")]
        public bool IsDigitalIndicator { get; set; }
    }

    public class LanguageSetting
    {
        [System.Xml.Serialization.XmlAttribute("defaultLanguage")]
        public int DefaultLanguage { get; set; }
    }

    public class ReportSetting
    {
        [System.Xml.Serialization.XmlAttribute("paperSize")]
        public int PaperSize { get; set; }
        [System.Xml.Serialization.XmlAttribute("defalutPath")]
        public string DefalutPath { get; set; }
        [System.Xml.Serialization.XmlAttribute("type")]
        public int Type { get; set; }
    }

    public class SchedulerSetting
    {
        [System.Xml.Serialization.XmlAttribute("purgeLog")]
        public int PurgeLog { get; set; }
    }

    public class CommunicationSetting
    {
        /// <summary>
        /// With no XmlElement or XmlArray attributes, each list is written as a wrapper element
        /// named after the property, holding one child element per item named after the item type,
        /// for example ModbusSettings containing ModbusSetting elements.
        /// </summary>
        public List<ModbusSetting> ModbusSettings { get; set; }
        public List<HARTSetting> HARTSettings { get; set; }
        public List<MUXSetting> MUXSettings { get; set; }
    }

    /// <summary>
    /// Shared base for the three protocol settings; every value, including comPort and baudRate, is
    /// kept as a string, so no numeric check happens on load.
    /// </summary>
    public class ProtocolSetting
    {
        [System.Xml.Serialization.XmlAttribute("id")]
        public string ID { get; set; }
        [System.Xml.Serialization.XmlAttribute("comPort")]
        public string ComPort { get; set; }
        [System.Xml.Serialization.XmlAttribute("baudRate")]
        public string BaudRate { get; set; }
    }

    public class ModbusSetting : ProtocolSetting
    {
        [System.Xml.Serialization.XmlAttribute("mode")]
        public string Mode { get; set; }
        [System.Xml.Serialization.XmlAttribute("parity")]
        public string Parity { get; set; }
        /// <summary>
        /// DataBit is a public field, not a property, yet XmlSerializer still maps it; its
        /// initializer makes it "8" whenever the dataBits attribute is absent, while the other
        /// attributes default to null.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("dataBits")]
        public string DataBit = "8";
        [System.Xml.Serialization.XmlAttribute("stopBits")]
        public string StopBit { get; set; }
        [System.Xml.Serialization.XmlAttribute("delay")]
        public string Delay { get; set; }
        [System.Xml.Serialization.XmlAttribute("ipAddress")]
        public string IPAddress { get; set; }
        [System.Xml.Serialization.XmlAttribute("ipPort")]
        public string IPPort { get; set; }

        /// <summary>
        /// XmlIgnore keeps State out of the file, so it holds only runtime data and is at its
        /// default after each deserialization.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public State State { get; set; }
    }

    public class HARTSetting : ProtocolSetting
    {
    }

    public class MUXSetting : ProtocolSetting
    {
    }

    /// <summary>
    /// The ID values are Windows locale identifiers matching the culture in Code, for example 1033
    /// for en-US and 1036 for fr-FR.
    /// </summary>
    public class Language : DPIBase
    {

        private int _ID;
        public int ID
        {
            get { return _ID; }
            // Each setter assigns first and then calls OnPropertyChanged with the property name,
            // even when the new value equals the old one; the same pattern repeats in every
            // DPIBase class below.
            set { _ID = value; OnPropertyChanged("ID"); }
        }

        private string _Code;
        public string Code
        {
            get { return _Code; }
            set { _Code = value; OnPropertyChanged("Code"); }
        }

        private string _Name;
        public string Name
        {
            get { return _Name; }
            set { _Name = value; OnPropertyChanged("Name"); }
        }


        /// <summary>
        /// Builds a new list on every call, so edits to one result never show in another; the order
        /// here is the order callers receive.
        /// </summary>
        public static List<Language> Languages()
        {
            return new List<Language> 
            { 
                new Language() { ID = 1033, Code = "en-US", Name = "English (English)" },
                new Language() { ID = 2052, Code = "zh-CHS", Name = "中国的 (Chinese)" },
                new Language() { ID = 1041, Code = "ja-JP", Name = "日本人 (Japanese)" },
                new Language() { ID = 1036, Code = "fr-FR", Name = "français (French)" },
                new Language() { ID = 1031, Code = "de-DE", Name = "Deutsch (German)" }
            };
        }
    }

    public class PaperSize : DPIBase
    {

        private int _ID;
        public int ID
        {
            get { return _ID; }
            set { _ID = value; OnPropertyChanged("ID"); }
        }

        private string _Name;
        public string Name
        {
            get { return _Name; }
            set { _Name = value; OnPropertyChanged("Name"); }
        }


        public static List<PaperSize> PaperSizes()
        {
            return new List<PaperSize> 
            { 
                new PaperSize() { ID = 1, Name = "Letter (8.5 x 11)" },
                new PaperSize() { ID = 2, Name = "A4 (210 x 297 mm)" }
            };
        }
    }

    public class ReportType : DPIBase
    {

        private int _ID;
        public int ID
        {
            get { return _ID; }
            set { _ID = value; OnPropertyChanged("ID"); }
        }

        private string _Name;
        public string Name
        {
            get { return _Name; }
            set { _Name = value; OnPropertyChanged("Name"); }
        }


        public static List<ReportType> ReportTypes()
        {
            return new List<ReportType> 
            { 
                new ReportType() { ID = 1, Name = "PDF (*.pdf)" },
                new ReportType() { ID = 2, Name = "Word Document (*.doc)" }
            };
        }
    }

    public class Server : DPIBase
    {

        private int _ID;
        public int ID
        {
            get { return _ID; }
            set { _ID = value; OnPropertyChanged("ID"); }
        }

        private string _Name;
        public string Name
        {
            get { return _Name; }
            set { _Name = value; OnPropertyChanged("Name"); }
        }


        /// <summary>
        /// Returns a single fixed entry with ID 1; like the other factories, the list is rebuilt on
        /// each call.
        /// </summary>
        public static List<Server> Servers()
        {
            return new List<Server> 
            { 
                new Server() { ID = 1, Name = "www.mailhost.example" }
            };
        }
    }

    public class ModbusMode : DPIBase
    {

        private int _ID;
        public int ID
        {
            get { return _ID; }
            set { _ID = value; OnPropertyChanged("ID"); }
        }

        private string _Name;
        public string Name
        {
            get { return _Name; }
            set { _Name = value; OnPropertyChanged("Name"); }
        }

        private string _Label;
        public string Label
        {
            get { return _Label; }
            set { _Label = value; OnPropertyChanged("Label"); }
        }


        /// <summary>
        /// When resourceProvider is null each Label falls back to the resource key itself, for
        /// example res_ModbusTCP, so the list is still usable without localization; Name stays the
        /// same either way.
        /// </summary>
        public static List<ModbusMode> ModbusModes(IResourceProvider resourceProvider)
        {
            return new List<ModbusMode> 
            { 
                new ModbusMode() { ID = 1, Label = resourceProvider == null ? "res_ModbusMaster" : resourceProvider.GetString("res_ModbusMaster"), Name = "ModbusMaster" },
                new ModbusMode() { ID = 2, Label = resourceProvider == null ? "res_RDMSlave" : resourceProvider.GetString("res_RDMSlave"), Name = "RDMSlave" },
                new ModbusMode() { ID = 3, Label = resourceProvider == null ? "res_ModbusTCP" : resourceProvider.GetString("res_ModbusTCP"), Name = "ModbusTCP" }
            };
        }
    }

    public class BaudRate : DPIBase
    {

        private int _ID;
        public int ID
        {
            get { return _ID; }
            set { _ID = value; OnPropertyChanged("ID"); }
        }

        private string _Name;
        public string Name
        {
            get { return _Name; }
            set { _Name = value; OnPropertyChanged("Name"); }
        }


        /// <summary>
        /// Names are the baud values as text and IDs run 1 to 6 in ascending speed, so ID 4 maps to
        /// 9600; the ID is a list position, not the rate.
        /// </summary>
        public static List<BaudRate> BaudRates()
        {
            return new List<BaudRate> 
            { 
                new BaudRate() { ID = 1, Name = "1200" },
                new BaudRate() { ID = 2, Name = "2400" },
                new BaudRate() { ID = 3, Name = "4800" },
                new BaudRate() { ID = 4, Name = "9600" },
                new BaudRate() { ID = 5, Name = "19200" },
                new BaudRate() { ID = 6, Name = "38400" }
            };
        }
    }
    public class Parity : DPIBase
    {

        private int _ID;
        public int ID
        {
            get { return _ID; }
            set { _ID = value; OnPropertyChanged("ID"); }
        }

        private string _Name;
        public string Name
        {
            get { return _Name; }
            set { _Name = value; OnPropertyChanged("Name"); }
        }


        /// <summary>
        /// Unlike the other lists these IDs start at 0, so None is 0, Odd 1 and Even 2.
        /// </summary>
        public static List<Parity> Parities()
        {
            return new List<Parity> 
            { 
                new Parity() { ID = 0, Name = "None" },
                new Parity() { ID = 1, Name = "Odd" },
                new Parity() { ID = 2, Name = "Even" }
            };
        }
    }


   
}
