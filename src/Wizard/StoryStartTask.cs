/*
 * Builds the story/start request: the constructor sets is_limited, and SetParameter adds the
 * chosen story ids and deck id.
 */
using System.Collections.Generic;
using LitJson;

namespace Wizard
{
    /// <summary>
    /// Tells the server that the player starts stories with a deck.
    /// </summary>
    public class StoryStartTask : BaseTask
    {
        public StoryStartTask(bool isLimitedStory)
        {
            _params["is_limited"] = isLimitedStory;
        }

        public override string Path
        {
            get { return "story/start"; }
        }

        public void SetParameter(List<int> storyIds, int deckId)
        {
            // The id list goes through JSON text and back to become a JsonData array, e.g. [3, 5].
            _params["story_ids"] = JsonMapper.ToObject(JsonMapper.ToJson(storyIds));
            _params["deck_id"] = deckId;
        }

        protected override void Parse(JsonData data)
        {
        }
    }
}
