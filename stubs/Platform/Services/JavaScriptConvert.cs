// Stand-in for JavaScriptConvert, the name early Json.NET gave the class now called JsonConvert:
// the calls the code makes, passed on to JsonConvert.
namespace Newtonsoft.Json
{
    public static class JavaScriptConvert
    {
        public static T DeserializeObject<T>(string value) => JsonConvert.DeserializeObject<T>(value);
    }
}
