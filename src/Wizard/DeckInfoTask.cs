/*
 * Sends the chosen format to "deck/info" and keeps the answer's deck groups as DeckGroupListData,
 * which stays null until Parse runs.
 */
using System.Collections.Generic;
using LitJson;

namespace Wizard
{
    /// <summary>
    /// Asks for the player's decks of a format, default decks included.
    /// </summary>
    public class DeckInfoTask : BaseTask
    {
        public DeckGroupListData DeckGroupListData { get; private set; }

        public override string Path
        {
            get { return "deck/info"; }
        }

        public void SetParameter(Format format)
        {
            _params["format"] = (int)format;
        }

        protected override void Parse(JsonData data)
        {
            // ToJson followed by ToObject re-reads the sub-tree so that LitJson maps it onto the
            // typed list.
            DeckGroupListData = new DeckGroupListData(JsonMapper.ToObject<List<DeckGroupData>>(data["deck_group_list"].ToJson()));
        }
    }
}
