/*
 * Posts a task's body to the server URL plus the task's path, and waits for the answer inside a
 * coroutine. A transport error stores NetworkError on the task and calls onFailed. A result_code
 * other than 1 stores ServerError and passes the code to onErrorCode. Otherwise the task gets
 * Success with the response's data, and onSuccess runs. Every callback may be null.
 */
using System;
using System.Collections;
using LitJson;
using UnityEngine;
using UnityEngine.Networking;

namespace Cute
{
    /// <summary>
    /// Sends tasks to the game server at the address in the game's settings (Resources/settings)
    /// and hands each answer back to its task and callbacks.
    /// </summary>
    public class NetworkManager : MonoBehaviour
    {
        public const int RESULT_CODE_SUCCESS = 1;

        private string _serverUrl;

        /// <summary>
        /// The URL is read from the settings file on first use and then kept; the URL and the task
        /// path are joined with no separator added.
        /// </summary>
        private string ServerUrl
        {
            get
            {
                if (_serverUrl == null)
                {
                    var settings = JsonMapper.ToObject(Resources.Load<TextAsset>("settings").text);
                    _serverUrl = (string)settings["server_url"];
                }
                return _serverUrl;
            }
        }

        public IEnumerator Connect(NetworkTask task, Action<NetworkTask.ResultCode> onSuccess,
            Action<NetworkTask.ResultCode> onFailed = null, Action<int> onErrorCode = null)
        {
            var request = UnityWebRequest.Post(ServerUrl + task.Path, task.GetRequestBody());
            yield return request.SendWebRequest();

            if (!string.IsNullOrEmpty(request.error))
            {
                Debug.LogError("Connect " + task.Path + ": " + request.error);
                task.SetResult(NetworkTask.ResultCode.NetworkError, null);
                if (onFailed != null) onFailed(task.Result);
                yield break;
            }

            var response = JsonMapper.ToObject(request.downloadHandler.text);
            // The answer must be JSON with an integer result_code, and its data field is read only
            // on success.
            int resultCode = (int)response["result_code"];
            if (resultCode != RESULT_CODE_SUCCESS)
            {
                Debug.LogError("Connect " + task.Path + ": result code " + resultCode);
                task.SetResult(NetworkTask.ResultCode.ServerError, null);
                if (onErrorCode != null) onErrorCode(resultCode);
                yield break;
            }

            task.SetResult(NetworkTask.ResultCode.Success, response["data"]);
            if (onSuccess != null) onSuccess(task.Result);
        }
    }
}
