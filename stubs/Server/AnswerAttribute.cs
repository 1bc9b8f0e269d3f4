// Stand-in for the game server: marks a static method JsonNode M(JsonObject request, JsonObject data)
// as the answer to the request path "/api/<Path>".
using System;

namespace Server
{
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class AnswerAttribute : Attribute
    {
        public readonly string Path;

        public AnswerAttribute(string path)
        {
            Path = path;
        }
    }
}
