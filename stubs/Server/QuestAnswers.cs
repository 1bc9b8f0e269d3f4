// Stand-in for the game server: the quest answers. "quest/finish" reports a won quest battle. The
// data's "quest" entry holds the quest before the battle ("point", "win_count") and what the
// battle earned; the answer is that entry with the points and wins after the battle, the win
// bonus's status (0 achieving, 1 now achieved, 2 already achieved) and the win bonus paid.
using System.Linq;
using System.Text.Json.Nodes;

namespace Server
{
    internal static class QuestAnswers
    {
        [Answer("quest/finish")]
        private static JsonNode Finish(JsonObject request, JsonObject data)
        {
            var quest = (JsonObject)data["quest"].DeepClone();
            int winCountBefore = (int)quest["win_count"];
            int winCountNeeded = (int)quest["win_count_for_win_bonus_point"];
            int status = winCountNeeded == 0 || winCountBefore + 1 < winCountNeeded ? 0 : winCountBefore + 1 == winCountNeeded ? 1 : 2;
            int winBonusPoint = status == 1 ? (int)quest["win_bonus_point"] : 0;
            int missionPoint = quest["common_mission_clear_info_list"].AsArray().Concat(quest["character_mission_clear_info_list"].AsArray())
                .Sum(mission => (int)mission["mission_point"]);
            int bonusPoint = quest["bonus_point_list"].AsArray().Sum(point => (int)point);
            quest["current_point"] = (int)quest["point"] + (int)quest["add_point"] + winBonusPoint + bonusPoint + missionPoint;
            quest["win_count"] = winCountBefore + 1;
            quest["win_bonus_point_status"] = status;
            quest["win_bonus_point"] = winBonusPoint;
            return quest;
        }
    }
}
