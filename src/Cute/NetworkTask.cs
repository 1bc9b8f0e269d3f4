using LitJson;

namespace Cute
{
    /// <summary>
    /// One request to the game server: the path it is sent to, its parameters, and what it keeps
    /// of the answer.
    /// </summary>
    public abstract class NetworkTask
    {
        public enum ResultCode
        {
            Success,
            NetworkError,
            ServerError,
        }

        protected JsonData _params = new JsonData();

        protected NetworkTask()
        {
            _params.SetJsonType(JsonType.Object);
        }

        /// <summary>The server path, e.g. "story/info".</summary>
        public abstract string Path { get; }

        public bool IsResultSuccess { get; private set; }

        public ResultCode Result { get; private set; }

        public virtual string GetRequestBody()
        {
            return _params.ToJson();
        }

        /// <summary>Keeps what the task needs of the answer's data.</summary>
        protected abstract void Parse(JsonData data);

        public void SetResult(ResultCode result, JsonData data)
        {
            Result = result;
            if (result == ResultCode.Success)
            {
                Parse(data);
            }
            IsResultSuccess = result == ResultCode.Success;
        }
    }
}
