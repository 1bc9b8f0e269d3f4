/*
 * Tests that Toolbox.NetworkManager.Connect passes the game server's JSON answer for a task to
 * that task, or calls the error callback with the server's code. The server reads its answers from
 * a JSON file set through Server.GameServer.DataFile, under the top-level key that matches the
 * task's Path. EchoTask keeps whatever Parse gets. Run drives the Connect coroutine one engine
 * frame per step.
 */
using System.Collections;
using System.IO;
using Cute;
using LitJson;
using UnityEngine;
using Xunit;

public class NetworkManagerTests
{
    private class EchoTask : NetworkTask
    {
        private readonly string _path;
        public JsonData Answer;

        public EchoTask(string path)
        {
            _path = path;
            _params["id"] = 7;
        }

        public override string Path
        {
            get { return _path; }
        }

        /// <summary>
        /// Parse gets the object stored under the task's path key. For "echo" that is { "value": 42
        /// }, as the check on Answer["value"] shows.
        /// </summary>
        protected override void Parse(JsonData data)
        {
            Answer = data;
        }
    }

    /// <summary>
    /// Calls Engine.Frame after each MoveNext so that anything the routine waits on can move
    /// forward. It returns once the routine has no more steps.
    /// </summary>
    private static void Run(IEnumerator routine)
    {
        while (routine.MoveNext())
        {
            Engine.Frame();
        }
    }

    [Fact]
    public void ConnectHandsTheServersAnswerToTheTaskOrReportsItsErrorCode()
    {
        string file = Path.GetTempFileName();
        File.WriteAllText(file, "{ \"echo\": { \"value\": 42 } }");
        // The server must point at the file before Connect runs. It answers every later request in
        // this test from that file.
        Server.GameServer.DataFile = file;

        var ok = new EchoTask("echo");
        NetworkTask.ResultCode? success = null;
        Run(Toolbox.NetworkManager.Connect(ok, r => success = r));
        Assert.Equal(NetworkTask.ResultCode.Success, success);
        Assert.True(ok.IsResultSuccess);
        Assert.Equal(42, (int)ok.Answer["value"]);

        var missing = new EchoTask("nothing_here");
        int errorCode = 0;
        bool succeeded = false;
        // "nothing_here" has no key in the file, so the server answers 404. The success callback
        // never runs and IsResultSuccess stays false.
        Run(Toolbox.NetworkManager.Connect(missing, r => succeeded = true, null, code => errorCode = code));
        Assert.False(succeeded);
        Assert.False(missing.IsResultSuccess);
        Assert.Equal(404, errorCode);
    }
}
