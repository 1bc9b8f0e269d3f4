using LitJson;

namespace Wizard
{
    /// <summary>
    /// Asks for what the game keeps of the user when it loads (Data.Load): the tutorial steps among others.
    /// </summary>
    public class LoadTask : BaseTask
    {
        public override string Path
        {
            get { return "load/index"; }
        }

        protected override void Parse(JsonData data)
        {
            Data.Load = JsonMapper.ToObject<LoadData>(data.ToJson());
        }
    }
}
