/*
 * Converts objects to and from JSON text with DataContractJsonSerializer, using UTF-8 for the
 * bytes on both sides, so a string from JsonSerializer can be passed back to JsonDeserialize for
 * the same type. Null or empty input never reaches the serializer: it returns an empty string or
 * null instead.
 */
using System.IO;
using System.Text;
using System.Runtime.Serialization.Json;
using NLog;

namespace ObleRel.Client
{
    public class JsonHelper
    {
        private static Logger _log = LogManager.GetLogger("JsonHelper");

        /// <summary>
        /// get json string by target's object
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="t"></param>
        /// <returns></returns>
        public static string JsonSerializer<T>(T t) where T : class
        {
            if (t == null)
                return string.Empty;

            var ser = new DataContractJsonSerializer(typeof(T));
            var ms = new MemoryStream();
            ser.WriteObject(ms, t);
            var jsonString = Encoding.UTF8.GetString(ms.ToArray());
            
            ms.Close();
            return jsonString;
        }

        /// <summary>
        /// get object by json string
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="jsonString"></param>
        /// <returns></returns>
        public static T JsonDeserialize<T>(string jsonString) where T : class
        {
            if (string.IsNullOrEmpty(jsonString))
                return default(T);

            var ser = new DataContractJsonSerializer(typeof(T));
            var ms = new MemoryStream(Encoding.UTF8.GetBytes(jsonString));
            // ReadObject throws on malformed JSON or JSON that does not fit T, and nothing here
            // catches it.
            return (T)ser.ReadObject(ms);
        }
    }
}
