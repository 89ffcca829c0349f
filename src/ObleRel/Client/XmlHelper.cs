/*
 * Writes an object of type T to a file with XmlSerializer and reads one back with the matching
 * call. Writing indents the output, defaults to UTF-16, and leaves out namespace declarations;
 * neither method catches exceptions.
 */
using System.IO;
using System.Text;
using System.Xml.Serialization;
using System.Xml;

using NLog;

namespace ObleRel.Client
{
    public class XmlHelper
    {
        private static Logger _log = LogManager.GetLogger("XmlHelper");

        public static void XmlSerializer<T>(T t, string fullFileName, Encoding encoding = null) where T : class
        {
            // Encoding.Unicode is UTF-16 little-endian.
            if (encoding == null)
                encoding = Encoding.Unicode;
            var s = new XmlSerializer(typeof(T));
            var settings = new XmlWriterSettings();
            var ns = new XmlSerializerNamespaces();
            // An empty prefix mapped to an empty namespace stops the serializer from adding xsi
            // and xsd declarations to the root.
            ns.Add("", "");
            settings.Indent = true;
            settings.Encoding = encoding;
            settings.CloseOutput = true;
            using (XmlWriter writer = XmlWriter.Create(fullFileName, settings))
            {

                s.Serialize(writer, t, ns);
                writer.Close();
            }
            s = null;
        }

        public static T XmlDeserialize<T>(string fullFileName) where T : class
        {
            var s = new XmlSerializer(typeof(T));
            var settings = new XmlReaderSettings();
            settings.CloseInput = true;
            T t;
            using (XmlReader reader = XmlReader.Create(fullFileName, settings))
            {
                // Deserialize throws InvalidOperationException when the file's root does not match
                // T, so this cast only receives a T.
                t = (s.Deserialize(reader)) as T;
                reader.Close();
            }
            s = null;
            return t;
        }
    }
}
