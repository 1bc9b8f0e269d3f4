// Stand-in for the game server: answers the game's requests in-process from its data file
// (stubs/Server/data.json beside the binary unless DataFile points elsewhere). A request path
// "/api/<name>" is answered by the [Answer("<name>")] method of a class in this folder, which
// reads and may change the data; without one, the data's "<name>" entry is the answer.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json.Nodes;

namespace Server
{
    public static class GameServer
    {
        /// <summary>The data file the server answers from; the start's --data sets it.</summary>
        public static string DataFile = Path.Combine(AppContext.BaseDirectory, "Server", "data.json");

        private static JsonObject s_data;
        private static string s_loadedFile;

        /// <summary>The server's data, read from DataFile when first needed or when it changed.</summary>
        public static JsonObject Data
        {
            get
            {
                if (s_data == null || s_loadedFile != DataFile)
                {
                    s_data = (JsonObject)JsonNode.Parse(File.ReadAllText(DataFile));
                    s_loadedFile = DataFile;
                }
                return s_data;
            }
        }

        private static readonly Dictionary<string, MethodInfo> s_answers = typeof(GameServer).Assembly.GetTypes()
            .Where(t => t.Namespace == "Server")
            .SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            .Where(m => m.IsDefined(typeof(AnswerAttribute)))
            .ToDictionary(m => m.GetCustomAttribute<AnswerAttribute>().Path);

        internal static string Handle(string path, string body)
        {
            string name = path.StartsWith("/api/") ? path.Substring(5) : path.TrimStart('/');
            JsonObject request = string.IsNullOrEmpty(body) ? new JsonObject() : (JsonObject)JsonNode.Parse(body);
            JsonNode answer;
            if (s_answers.TryGetValue(name, out MethodInfo method))
            {
                answer = (JsonNode)method.Invoke(null, new object[] { request, Data });
            }
            else if (Data.ContainsKey(name))
            {
                answer = Data[name].DeepClone();
            }
            else
            {
                return new JsonObject { ["result_code"] = 404 }.ToJsonString();
            }
            return new JsonObject { ["result_code"] = 1, ["data"] = answer }.ToJsonString();
        }
    }
}
