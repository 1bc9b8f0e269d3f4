/*
 * Builds a story/deck_list request from the limited-story flag and the story id; Parse keeps the
 * reply's deck_group_list as DeckGroupListData.
 */
using System.Collections.Generic;
using LitJson;

namespace Wizard
{
    /// <summary>
    /// Asks for the decks the player may take into a story's battle.
    /// </summary>
    public class StoryDeckListTask : BaseTask
    {
        public DeckGroupListData DeckGroupListData { get; private set; }

        public StoryDeckListTask(bool isLimitedStory)
        {
            _params["is_limited"] = isLimitedStory;
        }

        public override string Path
        {
            get { return "story/deck_list"; }
        }

        public void SetParameter(int storyId)
        {
            _params["story_id"] = storyId;
        }

        protected override void Parse(JsonData data)
        {
            // The array is written back to JSON text so that LitJson can map it into typed
            // DeckGroupData objects.
            DeckGroupListData = new DeckGroupListData(JsonMapper.ToObject<List<DeckGroupData>>(data["deck_group_list"].ToJson()));
        }
    }
}
