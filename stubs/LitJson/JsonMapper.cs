// Stand-in for LitJson (not served): JsonMapper over System.Text.Json.
using System.Text.Json.Nodes;

namespace LitJson
{
    public class JsonMapper
    {
        public static JsonData ToObject(string json)
        {
            return new JsonData(JsonNode.Parse(json));
        }
    }
}
