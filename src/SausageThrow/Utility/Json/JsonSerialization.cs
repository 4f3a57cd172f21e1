/*
 * Turns objects into JSON text and back through Newtonsoft.Json's JsonConvert, with the library's
 * default settings.
 */
using Newtonsoft.Json;

namespace SausageThrow.Utility.Json
{
    public static class JsonSerialization
    {
        public static string ToJson(object value)
        {
            return JsonConvert.SerializeObject(value);
        }

        public static T FromJson<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}
