/*
 * Turns JSON text into objects and back with Newtonsoft.Json's default settings; null or empty
 * text yields default(T) without parsing.
 */
using Newtonsoft.Json;

namespace RENVATEC
{
    /// <summary>JSON conversion with Newtonsoft.Json.</summary>
    public static class JsonHelper
    {
        public static T ToObject<T>(string json)
        {
            return string.IsNullOrEmpty(json) ? default(T) : JsonConvert.DeserializeObject<T>(json);
        }

        public static string ToJson(object value)
        {
            return JsonConvert.SerializeObject(value);
        }
    }
}
