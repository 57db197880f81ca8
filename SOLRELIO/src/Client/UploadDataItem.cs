#pragma warning disable 1591

namespace SOLRELIO.Client
{
    using System;
    using System.IO;
    using System.Xml.Serialization;
    using System.Xml.Schema;
    using System.ComponentModel;  


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class UploadDataItem : System.ComponentModel.INotifyPropertyChanged {
        
        private string nameField;


        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name {
            get {
                return this.nameField;
            }
            set {
                if ((object.ReferenceEquals(this.nameField, null) 
                            || (this.nameField.Equals(value) != true))) 
                {
                    this.nameField = value;
                    this.OnPropertyChanged("name");
                }
            }
        }

        /// <summary>
        /// Raises the <see cref="E:PropertyChanged"/> event.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        public virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #region Serialize/Deserialize
        /// <summary>
        /// Serializes current UploadDataItem object into an XML document
        /// </summary>
        /// <returns>string XML value</returns>
        public virtual string Serialize() {
            StreamReader streamReader = null;
            MemoryStream memoryStream = null;
            try {
                memoryStream = new MemoryStream();
                Serializer.Serialize(memoryStream, this);
                memoryStream.Seek(0, SeekOrigin.Begin);
                streamReader = new StreamReader(memoryStream);
                return streamReader.ReadToEnd();
            }
            finally {
                if (streamReader != null)
                    streamReader.Dispose();
                if (memoryStream != null)
                    memoryStream.Dispose();
            }
        }
        
        /// <summary>
        /// Deserializes workflow markup into an UploadDataItem object
        /// </summary>
        /// <param name="xml">string workflow markup to deserialize</param>
        /// <param name="obj">Output UploadDataItem object</param>
        /// <param name="exception">output Exception value if deserialize failed</param>
        /// <returns>true if this XmlSerializer can deserialize the object; otherwise, false</returns>
        public static  bool Deserialize(string xml, out UploadDataItem obj, out System.Exception exception) {
            exception = null;
            obj = null;
            try {
                obj = Deserialize(xml);
                return  true;
            }
            catch(System.Exception ex) {
                exception = ex;
                return  false;
            }
        }
        
        /// <summary>
        /// Deserializes workflow markup into an UploadDataItem object
        /// </summary>
        /// <param name="xml">string workflow markup to deserialize</param>
        /// <param name="obj">Output UploadDataItem object</param>
        /// <returns>true if this XmlSerializer can deserialize the object; otherwise, false</returns>
        public static  bool Deserialize(string xml, out UploadDataItem obj) {
            System.Exception exception = null;
            return  Deserialize(xml, out obj, out exception);
        }
        
        /// <summary>
        /// Deserializes workflow markup into an UploadDataItem object
        /// </summary>
        /// <param name="xml">string workflow markup to deserialize</param>
        /// <returns>Output UploadDataItem object</returns>
        public static  UploadDataItem Deserialize(string xml) {
            StringReader stringReader = null;
            try {
                stringReader = new StringReader(xml);
                return ((UploadDataItem)(Serializer.Deserialize(System.Xml.XmlReader.Create(stringReader))));
            }
            finally { if (stringReader != null) stringReader.Dispose(); }
        }
        
        /// <summary>
        /// Deserializes workflow markup into an UploadDataItem object
        /// </summary>
        /// <param name="s">Stream to read the XML document from.</param>
        /// <returns>Output UploadDataItem object</returns>
        public static  UploadDataItem Deserialize(System.IO.Stream s) {
            return ((UploadDataItem)(Serializer.Deserialize(s)));
        }

        /// <summary>
        /// Serializes current UploadDataItem object into file
        /// </summary>
        /// <param name="fileName">full path of outupt xml file</param>
        /// <param name="exception">output Exception value if failed</param>
        /// <returns>true if can serialize and save into file; otherwise, false</returns>
        public virtual bool SaveToFile(string fileName, out System.Exception exception) {
            exception = null;
            try {
                SaveToFile(fileName);
                return true;
            }
            catch(System.Exception ex) {
                exception = ex;
                return false;
            }
        }

        /// <summary>
        /// Serializes current UploadDataItem object into file
        /// </summary>
        /// <param name="fileName">full path of outupt xml file</param>
        public virtual void SaveToFile(string fileName) {
            StreamWriter streamWriter = null;
            try {
                string xmlString = Serialize();
                System.IO.FileInfo xmlFile = new System.IO.FileInfo(fileName);
                streamWriter = xmlFile.CreateText();
                streamWriter.WriteLine(xmlString);
                streamWriter.Close();
            }
            finally  {
                if ((streamWriter != null)) streamWriter.Dispose();
            }
        }
        
        /// <summary>
        /// Deserializes xml markup from file into an UploadDataItem object
        /// </summary>
        /// <param name="fileName">string xml file to load and deserialize</param>
        /// <param name="obj">Output UploadDataItem object</param>
        /// <param name="exception">output Exception value if deserialize failed</param>
        /// <returns>true if can initialize object from file successfully; otherwise, false</returns>
        public static  bool LoadFromFile(string fileName, out UploadDataItem obj, out System.Exception exception) {
            exception = null;
            obj = null;
            try {
                obj = LoadFromFile(fileName);
                return true;
            }
            catch (System.Exception ex) {
                exception = ex;
                return false;
            }
        }

      
        /// <summary>
        /// Deserializes xml markup from file into an UploadDataItem object
        /// </summary>
        /// <param name="fileName">string xml file to load and deserialize</param>
        /// <param name="obj">Output UploadDataItem object</param>
        /// <returns>true if can initialize object from file successfully; otherwise, false</returns>
        public static  bool LoadFromFile(string fileName, out UploadDataItem obj) {
            System.Exception exception = null;
            return LoadFromFile(fileName, out obj, out exception);
        }
        
        /// <summary>
        /// Deserializes xml markup from file into an UploadDataItem object
        /// </summary>
        /// <param name="fileName">string xml file to load and deserialize</param>
        /// <returns>Output UploadDataItem object</returns>
        public static  UploadDataItem LoadFromFile(string fileName) {
            System.IO.FileStream fs = null;
            System.IO.StreamReader sr = null;
            try {
                fs = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                sr = new System.IO.StreamReader(fs);
                string xmlString = sr.ReadToEnd();
                sr.Close();
                fs.Close();
                return Deserialize(xmlString);
            }
            finally {
                if (fs != null)
                    fs.Dispose();
                if (sr != null)
                    sr.Dispose();
            }
        }
        
        /// <summary>
        /// Gets the serializer used when De/Serialize is called
        /// </summary>
        private static System.Xml.Serialization.XmlSerializer Serializer {
            get {
                if ((serializer == null))
                    serializer = new System.Xml.Serialization.XmlSerializer(typeof(UploadDataItem));
                
                return serializer;
            }
        }
        #endregion        
        /// <summary>
        /// Holds the serializer.
        /// </summary>
        private static System.Xml.Serialization.XmlSerializer serializer;
    }
}
#pragma warning restore 1591
