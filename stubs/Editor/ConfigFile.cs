// Stand-in plumbing for the native engine's stored configuration: the engine keeps its settings (its
// own entries and the editor configuration's sections) in one JSON file in its data folder.
using System;
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Editor
{
    public static class ConfigFile
    {
        /// <summary>
        /// The file's content; empty for a file that is missing or holds no JSON object.
        /// </summary>
        public static JsonObject Read(string filePath)
        {
            try
            {
                return JsonNode.Parse(File.ReadAllText(filePath)) as JsonObject ?? new JsonObject();
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is JsonException)
            {
                return new JsonObject();
            }
        }

        public static void Write(string filePath, JsonObject content)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(filePath));
            File.WriteAllText(filePath, content.ToJsonString());
        }
    }
}
