using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

namespace Wizard
{
    /// <summary>
    /// The master data read from Resources/Master.
    /// </summary>
    public class Master
    {
        public class AICsvLoadingInfo
        {
            public int DeckId;

            public AICsvLoadingInfo(int deckId, int styleId, int emoteId)
            {
                DeckId = deckId;
            }
        }

        public class StoryAISettingDataList : List<StoryAISettingData>
        {
            public StoryAISettingData GetSettingData(int aiId)
            {
                return Find(setting => setting.Id == aiId);
            }
        }

        public class AIDeckFileNameDictionary : Dictionary<string, string>
        {
            public string GetFileName(int deckId)
            {
                return this[deckId.ToString()];
            }
        }

        public List<ClassCharacterMasterData> ClassCharacterList = Load<List<ClassCharacterMasterData>>("ClassCharacter");
        public StoryAISettingDataList StoryAISettingList = Load<StoryAISettingDataList>("StoryAISetting");
        public AIDeckFileNameDictionary AIDeckFileNameList = Load<AIDeckFileNameDictionary>("AIDeckFileName");
        public List<TutorialAreaSelect> TutorialAreaSelectList = Load<List<TutorialAreaSelect>>("TutorialAreaSelect");

        /// <summary>Reads a master file; empty if the game ships none.</summary>
        public static T Load<T>(string name) where T : new()
        {
            var text = Resources.Load<TextAsset>("Master/" + name);
            return text == null ? new T() : JsonMapper.ToObject<T>(text.text);
        }

        /// <summary>Loads the AI decks into the AI library, then calls onLoaded.</summary>
        public void LoadAICsvList(List<AICsvLoadingInfo> infos, Action onLoaded)
        {
            foreach (AICsvLoadingInfo info in infos)
            {
                string key = "ai/" + AIDeckFileNameList.GetFileName(info.DeckId);
                GameMgr.GetIns().GetDataMgr().m_AIDataLibrary.LoadDeckData(key, Resources.Load<TextAsset>("Master/" + key).text);
            }
            onLoaded.Call();
        }

        /// <summary>The effects of each high-rank skin's evolve motions, by "class_" + skin id.</summary>
        public Dictionary<string, List<HighRankEffectInfo>> HighRankEffect = Load<Dictionary<string, List<HighRankEffectInfo>>>("HighRankEffect");

        /// <summary>The skins whose leader is drawn on two layers.</summary>
        public List<int> HighRankSkinList = Load<List<int>>("HighRankSkin");
    }
}
