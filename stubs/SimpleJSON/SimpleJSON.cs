// Stand-in for the SimpleJSON parser: JSON.Parse and a node with a string indexer and AsInt.
// The parsing is done by .NET's System.Text.Json.
using System.Text.Json.Nodes;

namespace SimpleJSON
{
    public static class JSON
    {
        public static JSONNode Parse(string aJSON)
        {
            return new JSONNode(JsonNode.Parse(aJSON));
        }
    }

    public class JSONNode
    {
        readonly JsonNode node;

        public JSONNode(JsonNode node)
        {
            this.node = node;
        }

        // A missing key gives an empty node (AsInt 0).
        public JSONNode this[string aKey]
        {
            get { return new JSONNode(node is JsonObject obj && obj.TryGetPropertyValue(aKey, out JsonNode child) ? child : null); }
        }

        // A number, or a string holding a number; anything else is 0.
        public int AsInt
        {
            get
            {
                if (node is JsonValue value)
                {
                    if (value.TryGetValue(out double d))
                        return (int)d;
                    if (value.TryGetValue(out string s) && double.TryParse(s, System.Globalization.NumberStyles.Float,
                            System.Globalization.CultureInfo.InvariantCulture, out d))
                        return (int)d;
                }
                return 0;
            }
        }
    }
}
