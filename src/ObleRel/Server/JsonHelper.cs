/*
 * Converts objects to JSON text and back with DataContractJsonSerializer, using UTF-8 for the
 * text.
 */
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Text;
using NLog;

namespace ObleRel.Server
{
    /// <summary>
    /// Class wrap json and object convert.
    /// </summary>
    public class JsonHelper
    {
        #region Fields
        static NLog.Logger _log = LogManager.GetLogger("JsonHelper");
        #endregion Fields

        #region object to string
        /// <summary>
        /// A null object gives an empty string, not the JSON null literal. The serializer is built
        /// for the declared type T, not the runtime type of t.
        /// </summary>
        public static string JsonSerializer<T>(T t) where T : class
        {
            if (t == null)
                return string.Empty;
            DataContractJsonSerializer ser = new DataContractJsonSerializer(typeof(T));
            MemoryStream ms = new MemoryStream();
            ser.WriteObject(ms, t);
            string jsonString = Encoding.UTF8.GetString(ms.ToArray());
            ms.Close();
            return jsonString;
        }
        #endregion

        #region string to object
        /// <summary>
        /// Null or empty text gives null without calling the serializer; malformed text makes
        /// ReadObject throw.
        /// </summary>
        public static T JsonDeserialize<T>(string jsonString) where T : class
        {
            if (string.IsNullOrEmpty(jsonString))
                return null;
            DataContractJsonSerializer ser = new DataContractJsonSerializer(typeof(T));
            MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(jsonString));
            return (T)ser.ReadObject(ms);
        }
        #endregion
    }
}
