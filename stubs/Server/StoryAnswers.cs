// Stand-in for the game server: the story requests. Story info is the data's "story_info" entry
// "<section>_<chara>" with the cards under maintenance; the deck lists are the data's "decks"; a
// story start is kept as the data's "story_start" and logged.
using System.Text.Json.Nodes;

namespace Server
{
    internal static class StoryAnswers
    {
        [Answer("story/info")]
        private static JsonNode StoryInfo(JsonObject request, JsonObject data)
        {
            string key = request["section_id"] + "_" + request["chara_id"];
            return new JsonObject
            {
                ["story_list"] = data["story_info"]?[key]?.DeepClone() ?? new JsonArray(),
                ["maintenance_card_ids"] = data["maintenance_card_ids"]?.DeepClone() ?? new JsonArray(),
            };
        }

        [Answer("deck/info")]
        private static JsonNode DeckInfo(JsonObject request, JsonObject data)
        {
            return new JsonObject { ["deck_group_list"] = data["decks"]?.DeepClone() ?? new JsonArray() };
        }

        [Answer("story/deck_list")]
        private static JsonNode StoryDeckList(JsonObject request, JsonObject data)
        {
            return DeckInfo(request, data);
        }

        [Answer("story/start")]
        private static JsonNode StoryStart(JsonObject request, JsonObject data)
        {
            data["story_start"] = request.DeepClone();
            System.Console.Error.WriteLine("[server] story/start " + request.ToJsonString());
            return new JsonObject();
        }
    }
}
