// Stand-in for the Facebook SDK: init, login as a stand-in user while online, the few graph calls
// the game makes (name, picture, score post), app requests and feed posts. Nothing goes over the
// network; everything answers at once.
using System;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace Facebook
{
	public enum HttpMethod { GET, POST }

	public delegate void InitDelegate();
	public delegate void HideUnityDelegate(bool isGameShown);
}

public delegate void FacebookDelegate(FBResult result);

public class FBResult
{
	public string Error { get; private set; }
	public string Text { get; private set; }
	public Texture2D Texture { get; private set; }

	public FBResult(string text, string error, Texture2D texture)
	{
		Text = text;
		Error = error;
		Texture = texture;
	}
}

public static class FB
{
	const string StandInId = "10001";
	const string StandInFirstName = "Tester";

	static int lastRequestId;

	public static bool IsLoggedIn { get; private set; }
	public static string UserId { get; private set; } = "";
	// Last score posted to "/me/scores", as sent in the form.
	public static string PostedScore { get; private set; }
	// Caption of the last feed post.
	public static string LastFeedCaption { get; private set; }

	static bool Online
	{
		get { return Application.internetReachability != NetworkReachability.NotReachable; }
	}

	/// <summary>
	/// onHideUnity and authResponse go unused here; the SDK calls onHideUnity when its own screens
	/// hide or show the game.
	/// </summary>
	public static void Init(Facebook.InitDelegate onInitComplete, Facebook.HideUnityDelegate onHideUnity, string authResponse)
	{
		Debug.Log("FB: initialized");
		if (onInitComplete != null)
		{
			onInitComplete();
		}
	}

	public static void Login(string scope, FacebookDelegate callback)
	{
		FBResult result;
		// This logs in without a dialog whenever the network is reachable, whereas the SDK asks
		// the user first.
		if (Online)
		{
			IsLoggedIn = true;
			UserId = StandInId;
			Debug.Log("FB: logged in as " + StandInFirstName + " (" + scope + ")");
			result = new FBResult(Serialize(new Dictionary<string, object> { { "is_logged_in", true }, { "user_id", UserId } }), null, null);
		}
		else
		{
			Debug.Log("FB: login refused, no connection");
			result = new FBResult(Serialize(new Dictionary<string, object> { { "is_logged_in", false } }), "Login failed: no connection", null);
		}
		Answer(callback, result);
	}

	public static void API(string query, Facebook.HttpMethod method, FacebookDelegate callback, Dictionary<string, string> formData = null)
	{
		FBResult result;
		if (!IsLoggedIn)
		{
			result = new FBResult(null, "Not logged in", null);
		}
		else if (method == Facebook.HttpMethod.GET && query.StartsWith("/me?"))
		{
			result = new FBResult(Serialize(new Dictionary<string, object> { { "id", UserId }, { "first_name", StandInFirstName } }), null, null);
		}
		else if (method == Facebook.HttpMethod.GET && query.StartsWith("/me/picture"))
		{
			result = new FBResult(null, null, new Texture2D(128, 128));
		}
		else if (method == Facebook.HttpMethod.POST && query == "/me/scores" && formData != null && formData.ContainsKey("score"))
		{
			PostedScore = formData["score"];
			Debug.Log("FB: posted score " + PostedScore);
			result = new FBResult(Serialize(new Dictionary<string, object> { { "success", true } }), null, null);
		}
		else
		{
			result = new FBResult(null, "Unsupported request: " + method + " " + query, null);
		}
		Answer(callback, result);
	}

	public static void AppRequest(string message, string[] to, List<object> filters, string[] excludeIds, int? maxRecipients, string data, string title, FacebookDelegate callback)
	{
		lastRequestId++;
		string text = Serialize(new Dictionary<string, object> { { "request", lastRequestId.ToString() }, { "to", to ?? new string[0] } });
		Debug.Log("FB: app request \"" + title + "\": " + message + " -> " + text);
		Answer(callback, new FBResult(text, null, null));
	}

	public static void Feed(string link = "", string linkName = "", string linkCaption = "", string picture = "")
	{
		LastFeedCaption = linkCaption;
		Debug.Log("FB: feed post " + linkName + " | " + linkCaption + " | " + link + " | " + picture);
	}

	// Test hook: logs out and forgets everything kept.
	public static void Reset()
	{
		IsLoggedIn = false;
		UserId = "";
		PostedScore = null;
		LastFeedCaption = null;
		lastRequestId = 0;
	}

	static string Serialize(Dictionary<string, object> values)
	{
		return JsonSerializer.Serialize(values);
	}

	static void Answer(FacebookDelegate callback, FBResult result)
	{
		if (callback != null)
		{
			callback(result);
		}
	}
}
