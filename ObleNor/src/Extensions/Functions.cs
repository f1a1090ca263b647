using System.Text.RegularExpressions;
using Newtonsoft.Json;

namespace ObleNor.Extensions
{
    /// <summary>
    /// The service answers with its JSON wrapped in a JSON string, a single item as a one-item
    /// list, and news bodies in HTML; these undo that before parsing.
    /// </summary>
    public static class Functions
    {
        public static string JsonClean(string json)
        {
            json = json.Trim();
            return json.StartsWith("\"") ? JsonConvert.DeserializeObject<string>(json) : json;
        }

        public static string JsonItemClean(string json)
        {
            json = JsonClean(json).Trim();
            return json.StartsWith("[") && json.EndsWith("]") ? json.Substring(1, json.Length - 2).Trim() : json;
        }

        /// <summary>
        /// Runs on JSON text: a line break tag becomes an escaped new line, and other tags go.
        /// </summary>
        public static string CleanHTMLTags(string json)
        {
            json = Regex.Replace(json, @"<br\s*/?>", "\\n", RegexOptions.IgnoreCase);
            return Regex.Replace(json, "<[^>]*>", string.Empty);
        }
    }
}
