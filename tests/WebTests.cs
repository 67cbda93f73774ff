/*
 * Tests the web layer: logging in through the page and saving progress to the server, signing
 * requests and checking replies, building queries, reading page parameters, and the life cycles of
 * Request, WWWRequest and JSRequest, including pause and cancel. Fetch and Wait are minimal
 * Request subclasses. Reply wraps any text in a WWW read from a temporary file, so crafted replies
 * can be fed to ParseRequest and IsSuccessfulRequest.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class WebTests
{
	/// <summary>
	/// Collects every output line the program writes, so tests can look for external calls and
	/// error messages.
	/// </summary>
	readonly List<string> lines = new List<string>();

	/// <summary>
	/// Calls Web.Call and prefixes the reply with a marker, so a parsed result can be told apart
	/// from raw text.
	/// </summary>
	class Fetch : WWWRequest<string>
	{
		readonly string url;

		public Fetch(string url)
		{
			this.url = url;
		}

		protected override WWW CreateRequest()
		{
			return Web.Call(url);
		}

		protected override string ParseResponse(string message)
		{
			return "parsed:" + message;
		}
	}

	/// <summary>
	/// Sets its result one second after it starts, which gives the pause test a request that is
	/// still in progress.
	/// </summary>
	class Wait : Request<string>
	{
		protected override IEnumerator DoHandle()
		{
			yield return new WaitForSeconds(1f);
			result = "waited";
		}
	}

	static WWW Reply(string text)
	{
		string file = Path.GetTempFileName();
		File.WriteAllText(file, text);
		WWW read = new WWW("file://" + file);
		File.Delete(file);
		return read;
	}

	[Fact]
	public void LoginThroughThePageLoadsTheUsersDesignsAndAFinishedMissionSavesItsDoorsAndScoreThere()
	{
		Program.Start(false, lines.Add, true);
		// Sending OnLogin with 4242 to SessionManager logs that user in; slot1 then holds saved
		// parts and slot2 holds nothing.
		new Script("frames 5", "send SessionManager OnLogin 4242", "frames 3").Run();
		SessionManager session = SessionManager.instance;
		Assert.Equal("4242", session.userId);
		Assert.Equal(SessionManager.Status.LOGGED_IN_DONE, session.status);
		Assert.IsType<Hashtable>(session.designs["slot1"]["parts"]);
		Assert.Null(session.designs["slot2"]);

		// Finishing Mission1, opening the exit portal and leaving with a score of 400 stores that
		// score as the server's latest entry.
		DoorUnlocks.SetMissionFinished(Missions.MissionType.Mission1);
		GameEvents.OnOpenExitPortal();
		Build.Obj("Scoring", "Scoring").Add<Scoring>().score = 400;
		GameEvents.OnPlayerExitScene(null, null);
		Host.Run(2);
		Assert.Equal(400, (int)Program.server.state["scores"].AsArray().Last()["score"]);
		// The local flag is cleared before logging in again, so Mission2 can only unlock through
		// the finished mission stored on the server. It is cleared once more afterwards for other
		// tests.
		DoorUnlocks.finishedMissions[Missions.MissionType.Mission1] = false;
		Program.Start(false, lines.Add, true);
		new Script("frames 5", "send SessionManager OnLogin 4242", "frames 3").Run();
		Assert.True(DoorUnlocks.IsUnlocked(Missions.MissionType.Mission2));
		DoorUnlocks.finishedMissions[Missions.MissionType.Mission1] = false;
	}

	[Fact]
	public void ASessionDestroyedWhileLoggedInLeavesThePageAndTheGameEvents()
	{
		Program.Start(false, lines.Add, true);
		new Script("frames 5", "send SessionManager OnLogin 4242", "frames 3").Run();
		// Destroying a logged-in session must unregister the page's login callback, and a later
		// exit-portal event must not log that a coroutine couldn't be started.
		Object.Destroy(SessionManager.instance.gameObject);
		Host.Step();
		Assert.Contains(lines, l => l.Contains("ExternalCall unregisterLoginCallback"));
		// Remembering the count restricts the check below to lines written after the portal event.
		int before = lines.Count;
		GameEvents.OnOpenExitPortal();
		Host.Run(2);
		Assert.DoesNotContain(lines.Skip(before), l => l.Contains("couldn't be started"));
	}

	[Fact]
	public void WebSignsWhatItPostsAndChecksWhatComesBack()
	{
		Program.Start(false, lines.Add, true);
		Assert.Equal("8a80ed7fdb524bbd30b90bd381a00e762c733d985bb7d9ff867e9217f1f3f98b", Web.CalcSignature("abc"));
		// GetHash's default algorithm gives the same digest as CalcSignature, and MD5 can be
		// chosen instead.
		Assert.Equal(Web.CalcSignature("abc"), Support.GetHash("abc"));
		Assert.Equal("ae0c467ee581cb7c18e8cb13f7261cc5", Support.GetHash("abc", Support.Encryption.MD5));

		// A design saved to slot3 then appears in the design list, with its data read back as a
		// table.
		WWW save = Web.Call("api/save/7/slot3/", "{ \"hash\": \"slot3\", \"data\": {\"parts\": {}} }");
		Host.Step();
		Assert.Equal(Web.RESPONSE_SUCCESS, Web.ParseRequest(save));
		WWW list = Web.Call("index.php?module=jaeger_designs");
		Host.Step();
		ArrayList designs = (ArrayList)((Hashtable)Web.ParseRequest(list))["designs"];
		Assert.Contains(designs.ToArray(), d => (string)((Hashtable)d)["hash"] == "slot3" && ((Hashtable)d)["data"] is Hashtable);

		// ParseRequest treats code 0 as success. A code 1 reply whose signature was made for "[]"
		// while its data holds "{}" fails, and so does code -2.
		Assert.Equal(Web.RESPONSE_SUCCESS, Web.ParseRequest(Reply("{\"code\": 0}")));
		Assert.Equal(Web.RESPONSE_FAIL, Web.ParseRequest(Reply("{\"code\": 1, \"data\": \"{}\", \"signature\": \"" + Web.CalcSignature("[]") + "\"}")));
		Assert.Equal(Web.RESPONSE_FAIL, Web.ParseRequest(Reply("{\"code\": -2}")));
		// A reply that is not JSON fails, stays available in lastParsedText and logs "Invalid
		// server response!".
		WWW notJson = Web.Call("external/text/player_died.srt");
		Host.Step();
		Assert.Equal(Web.RESPONSE_FAIL, Web.ParseRequest(notJson));
		Assert.Equal(notJson.text, Web.lastParsedText);
		Assert.Contains(lines, l => l.Contains("Invalid server response!"));
	}

	[Fact]
	public void SupportMakesQueriesAndChecksReplyCodes()
	{
		Program.Start(false, lines.Add);
		// An empty dictionary gives an empty string with no "?", and values are form-encoded, so a
		// space becomes + and & becomes %26.
		Assert.Equal("", Support.MakeQuery(new Dictionary<string, string>()));
		Assert.Equal("?module=user&q=a+b%26c", Support.MakeQuery(new Dictionary<string, string> { { "module", "user" }, { "q", "a b&c" } }));
		// Unlike ParseRequest above, IsSuccessfulRequest reads code 1 as success, and it treats
		// text that is not JSON as a failure.
		Assert.True(Support.IsSuccessfulRequest(Reply("{\"code\": 1}")));
		Assert.False(Support.IsSuccessfulRequest(Reply("{\"code\": 0}")));
		Assert.False(Support.IsSuccessfulRequest(Reply("<html>")));
	}

	[Fact]
	public void ParameterGetterUnescapesEachNameAndValueAfterSplitting()
	{
		Program.Start(false, lines.Add);
		ParameterGetter page = new GameObject(ParameterGetter.GAMEOBJECT_NAME).AddComponent<ParameterGetter>();
		// Splitting on & happens before unescaping, so %26 and %3D stay inside a value: pg_c
		// becomes "2&pg_d=3" and pg_d never exists. Names and values are trimmed, and "junk",
		// which has no "=", maps to an empty string.
		page.ReceiveParameters("pg_a=1&pg_b=x%3Dy&pg_c=2%26pg_d%3D3&junk& pg_e = 5 ");
		Assert.True(ParameterGetter.ready);
		Assert.Equal("1", ParameterGetter.GetParameter("pg_a"));
		Assert.Equal("x=y", ParameterGetter.GetParameter("pg_b", "none"));
		Assert.Equal("2&pg_d=3", ParameterGetter.GetParameter("pg_c"));
		Assert.Equal("none", ParameterGetter.GetParameter("pg_d", "none"));
		Assert.Equal("5", ParameterGetter.GetParameter("pg_e"));
		Assert.Equal("", ParameterGetter.GetParameter("junk"));
		// A later call that repeats pg_a throws ArgumentException and keeps the first value.
		Assert.Throws<System.ArgumentException>(() => page.ReceiveParameters("pg_f=6&pg_a=2"));
		Assert.Equal("1", ParameterGetter.GetParameter("pg_a"));
	}

	[Fact]
	public void WWWRequestParsesTheReplyOrNothingAndACancelledOneNeverCompletes()
	{
		Program.Start(false, lines.Add, true);
		List<string> completed = new List<string>();
		Fetch found = new Fetch("external/config.json.txt"), missing = new Fetch("external/none.txt"), cancelled = new Fetch("external/config.json.txt");
		foreach (Fetch f in new[] { found, missing, cancelled })
		{
			f.onComplete += r => completed.Add(r.result);
			f.Start();
		}
		// Cancelling before any frame runs means this request never completes and never raises
		// onComplete.
		cancelled.Cancel();
		Host.Run(2);
		Assert.Equal(RequestState.DONE, found.state);
		Assert.Contains("allow_console", found.response);
		// A missing file still completes, and its empty text parses to just the prefix.
		Assert.Equal("parsed:", missing.result);
		Assert.Equal(RequestState.CANCELLED, cancelled.state);
		Assert.Null(cancelled.result);
		// completed holds found's result and then missing's, which shows the cancelled request
		// raised no event.
		Assert.Equal(new[] { found.result, "parsed:" }, completed);
	}

	[Fact]
	public void APausedRequestHoldsUntilUnpaused()
	{
		Program.Start(false, lines.Add);
		Wait paused = new Wait();
		paused.Start();
		Host.Run(5);
		// The request stays PAUSED with no result across 100 frames, and it finishes within five
		// frames of Unpause.
		paused.Pause();
		Host.Run(100);
		Assert.Equal(RequestState.PAUSED, paused.state);
		Assert.Null(paused.result);
		paused.Unpause();
		Host.Run(5);
		Assert.Equal(RequestState.DONE, paused.state);
		Assert.Equal("waited", paused.result);
	}

	[Fact]
	public void JSRequestWaitsForThePageReplyAndCleansUpOnCancel()
	{
		Program.Start(false, lines.Add, true);
		RawJSRequest asked = new RawJSRequest("cb(document.title);"), dropped = new RawJSRequest("cb(1);");
		asked.Start();
		dropped.Start();
		string eval = lines.Find(l => l.Contains("ExternalEval") && l.Contains("cb(document.title);"));
		// The evaluated script names the receiver object and the OnJSResponse method. The object's
		// name is cut out of the var go string so the test can reply as the page would.
		string receiver = eval.Split("var go = '")[1].Split('\'')[0];
		Assert.Contains("var fn = 'OnJSResponse'", eval);
		Host.Run(3);
		Assert.Equal(RequestState.PENDING, asked.state);
		// Answering through that receiver completes asked. Cancelling dropped, like completing
		// asked, leaves no JSReceiver under the grouping transform.
		GameObject.Find(receiver).SendMessage("OnJSResponse", "the title");
		dropped.Cancel();
		Host.Run(2);
		Assert.Equal(RequestState.DONE, asked.state);
		Assert.Equal("the title", asked.result);
		Assert.Equal(RequestState.CANCELLED, dropped.state);
		Assert.Empty(JSRequest<string>.groupingTransform.GetComponentsInChildren<JSReceiver>());
	}
}
