/*
 * The JSON reader behind wcfJson.JsonDal.Deserialize, handing on to Newtonsoft.Json.
 */
namespace Json
{
    public class JsonReader
    {
        internal readonly string Text;

        public JsonReader(string json)
        {
            Text = json;
        }
    }

    public static class JsonDeserializer
    {
        public static T Deserialize<T>(JsonReader reader)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(reader.Text);
        }
    }
}
