/*
 * Newtonsoft.Json extension methods that turn any object into JSON and a JSON string back into T.
 */
using Newtonsoft.Json;

namespace DeskInfo.App.Commons.Helpers
{
    public static class JsonHelper
    {
        public static string ToJson(this object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }

        /// <summary>
        /// JSON 이 비었거나 형식이 틀리면 default
        /// </summary>
        public static T ToObject<T>(this string json)
        {
            try
            {
                // Null, empty or malformed input yields default(T): null for reference types, zero
                // values for structs.
                return string.IsNullOrEmpty(json) ? default(T) : JsonConvert.DeserializeObject<T>(json);
            }
            catch (JsonException)
            {
                return default(T);
            }
        }
    }
}
