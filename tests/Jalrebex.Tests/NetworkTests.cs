/*
 * Checks the network layer in two ways: a save sent to a store path that cannot be written must
 * show the error dialog and lead back to the title, and the HTTP requester's Get and Post are run
 * against a local HttpListener that echoes the method and body as JSON. The echo server answers
 * 404 on /missing and never completes /slow. This shows the callback fires only for a successful
 * reply, while both failures are reported in the printed log instead.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text.Json;
using System.Threading.Tasks;
using Jalrebex.HTTP;
using Jalrebex.Play;
using UnityEngine;
using Xunit;

namespace Jalrebex.Tests
{
	public class NetworkTests : GameTest
	{
		/// <summary>
		/// Matches the JSON the echo server writes, so the requester can deserialize it; the field
		/// names must stay method and body.
		/// </summary>
		[Serializable]
		public class Reply
		{
			public string method;
			public string body;
		}

		[Fact]
		public void AFailedSaveShowsTheOkDialogWhichReturnsToTheTitle()
		{
			PlayerPrefs.SetString("UserName", "Alice");
			Start();
			Do("tap TouchToStart", "tap DebugButton");
			var unwritable = Path.Combine(DataPath, "unwritable");
			File.WriteAllText(unwritable, "");
			// Pointing the store path at an existing empty file makes the save fail when the
			// round-count change is written.
			Environment.SetEnvironmentVariable("NCMB_STORE_PATH", unwritable);
			Do("type DebugCanvas/RoundCount 2", "tap DebugCanvas/ChangeRoundCount");
			Assert.Contains("OkDialog(Clone)/Message: 通信エラーが発生しました。 / タイトルに戻ります。\n", Host.Look());

			Do("tap OkDialog(Clone)/OkButton");
			Assert.Null(GameObject.Find("OkDialog(Clone)"));
			Assert.Null(GameObject.Find("DungeonView"));
			Assert.NotNull(GameObject.Find("TouchToStart"));
		}

		[Fact]
		public void GetAndPostHandTheParsedReplyToTheCallbackButNotAnErrorOrATimeout()
		{
			// Binding a listener to port 0 lets the OS choose a free port, which is read and then
			// released for the HttpListener prefix.
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			var url = $"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}/";
			probe.Stop();
			using var server = new HttpListener { Prefixes = { url } };
			server.Start();
			Task.Run(async () =>
			{
				while (server.IsListening)
				{
					var context = await server.GetContextAsync();
					var reply = JsonSerializer.SerializeToUtf8Bytes(new { method = context.Request.HttpMethod, body = new StreamReader(context.Request.InputStream).ReadToEnd() });
					context.Response.StatusCode = context.Request.Url.AbsolutePath == "/missing" ? 404 : 200;
					// Requests to /slow never get their response closed, so the client waits until
					// its own timeout fires.
					if (context.Request.Url.AbsolutePath != "/slow")
					{
						context.Response.OutputStream.Write(reply);
						context.Response.Close();
					}
				}
			});
			Start();
			var requester = SingletonMonoBehaviour<HHTPRequester>.Instance;
			Reply got = null, posted = null;
			requester.Get<Reply>(url + "get", r => got = r);
			requester.Post<Reply>(url + "post", new Dictionary<string, string> { ["name"] = "Alice", ["lap"] = "3" }, r => posted = r);
			// Pumps the engine until no work is left, so both callbacks have run before the
			// asserts.
			EngineHost.RunUntilIdle();
			Assert.Equal("GET", got.method);
			Assert.Equal("POST", posted.method);
			// The dictionary is sent as form-encoded pairs, in the order they were added.
			Assert.Equal("name=Alice&lap=3", posted.body);

			got = null;
			var log = Printed(() =>
			{
				requester.Get<Reply>(url + "missing", r => got = r);
				requester.Get<Reply>(url + "slow", r => got = r);
				EngineHost.RunUntilIdle();
			});
			Assert.Null(got);
			Assert.Contains("404 Not Found: " + url + "missing", log);
			Assert.Contains("Timeout: " + url + "slow", log);
		}
	}
}
