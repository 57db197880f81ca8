using System;
using System.Xml.Serialization;
using System.IO;
namespace SOLRELIO.Client{

    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class DownloadDataItem : SOLRELIO.Core.DPIBase {
        
        private string nameField;
        
        [XmlAttributeAttribute()]
        public string name {
            get {
                return this.nameField;
            }
            set {
                if ((this.nameField == null) || (this.nameField.Equals(value) != true)) {
                    this.nameField = value;
                    this.OnPropertyChanged("name");
                }
            }
        }

        private static System.Xml.Serialization.XmlSerializer serializer;

        private static System.Xml.Serialization.XmlSerializer Serializer
        {
            get
            {
                if (serializer == null)
                {
                    serializer = new XmlSerializer(typeof(DownloadDataItem));
                }

                return serializer;
            }
        }

        public virtual string Serialize()
        {
            StreamReader streamReader = null;
            MemoryStream memoryStream = null;

            try
            {
                memoryStream = new MemoryStream();

                //use the XML serializer to write this object into the memory stream
                Serializer.Serialize(memoryStream, this);

                //reset memory stream position
                memoryStream.Seek(0, SeekOrigin.Begin);

                streamReader = new StreamReader(memoryStream);

                return streamReader.ReadToEnd();
            }
            finally
            {
                if (streamReader != null)
                    streamReader.Dispose();
                if (memoryStream != null)
                    memoryStream.Dispose();
            }
        }

        public static bool Deserialize(string xml, out DownloadDataItem obj, out Exception exception)
        {
            exception = null;
            obj = null;
            try
            {
                obj = Deserialize(xml);
                return true;
            }
            catch (Exception ex)
            {
                exception = ex;
                return false;
            }
        }

        public static bool Deserialize(string xml, out DownloadDataItem obj)
        {
            Exception exception = null;
            return Deserialize(xml, out obj, out exception);
        }

        public static DownloadDataItem Deserialize(string xml)
        {
            StringReader stringReader = null;
            try
            {
                stringReader = new StringReader(xml);
                return ((DownloadDataItem)(Serializer.Deserialize(System.Xml.XmlReader.Create(stringReader))));
            }
            finally
            {
                if (stringReader != null)
                    stringReader.Dispose();
            }
        }

        public static DownloadDataItem Deserialize(System.IO.Stream s)
        {
            return ((DownloadDataItem)(Serializer.Deserialize(s)));
        }

        #region Serialize/Deserialize

        

        public virtual bool SaveToFile(string fileName, out Exception exception)
        {
            exception = null;

            try
            {
                SaveToFile(fileName);
                return true;
            }
            catch (Exception ex)
            {
                exception = ex;
                return false;
            }
        }

        public virtual void SaveToFile(string fileName)
        {
            StreamWriter streamWriter = null;

            try
            {
                string xmlString;

                xmlString = Serialize();

                FileInfo fileInfo = new FileInfo(fileName);

                streamWriter = fileInfo.CreateText();
                streamWriter.WriteLine(xmlString);
                streamWriter.Close();
            }
            finally
            {
                if (streamWriter != null)
                    streamWriter.Dispose();
            }
        }

        public static bool LoadFromFile(string fileName, out DownloadDataItem obj, out Exception exception)
        {
            exception = null;
            obj = null;

            try
            {
                obj = LoadFromFile(fileName);
                return true;
            }
            catch (Exception ex)
            {
                exception = ex;
                return false;
            }
        }

        public static bool LoadFromFile(string fileName, out DownloadDataItem obj)
        {
            Exception exception = null;
            return LoadFromFile(fileName, out obj, out exception);
        }

        public static DownloadDataItem LoadFromFile(string fileName)
        {
            FileStream fileStream = null;
            StreamReader streamReader = null;

            try
            {
                fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                streamReader = new StreamReader(fileStream);

                string xmlString = streamReader.ReadToEnd();

                streamReader.Close();
                fileStream.Close();

                return Deserialize(xmlString);
            }
            finally
            {
                if (fileStream != null)
                    fileStream.Dispose();
                if (streamReader != null)
                    streamReader.Dispose();
            }
        }

        #endregion
    }
}
