// Plain local stand-in for the Facebook SDK for Unity (Facebook.Unity): the login and the Graph
// server, answered in process for one local user. Written from the game's callers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json;
using UnityEngine;
using Facebook.MiniJSON;

namespace Facebook.Unity
{
	public delegate void FacebookDelegate<T>(T result);

	public enum HttpMethod { GET, POST }

	public interface ILoginResult
	{
		bool Cancelled { get; }
		string Error { get; }
	}

	public interface IGraphResult
	{
		Texture2D Texture { get; }
		IDictionary<string, object> ResultDictionary { get; }
		string RawResult { get; }
		bool Cancelled { get; }
		string Error { get; }
	}

	public class FBResult : ILoginResult, IGraphResult
	{
		public Texture2D Texture { get; set; }
		public IDictionary<string, object> ResultDictionary { get; set; }
		public string RawResult { get; set; }
		public bool Cancelled { get; set; }
		public string Error { get; set; }
	}

	public class AccessToken
	{
		/// <summary>Null while nobody is logged in.</summary>
		public static AccessToken CurrentAccessToken { get; internal set; }

		public string UserId;
		internal List<string> granted = new List<string>();
		public IEnumerable<string> Permissions { get { return granted; } }
	}

	public static class FB
	{
		const string LocalUserId = "100000000000001";
		const string LeaderboardQuery = "/app/scores?fields=score,user.limit(30)";

		// Kept for the process: the local user's last posted score, and the posted photos.
		static readonly Dictionary<string, int> scores = new Dictionary<string, int>();
		static readonly List<byte[]> photos = new List<byte[]>();

		public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }

		public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
		{
			LogIn(permissions, callback);
		}

		public static void LogInWithPublishPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
		{
			LogIn(permissions, callback);
		}

		public static void LogOut()
		{
			AccessToken.CurrentAccessToken = null;
		}

		/// <summary>
		/// Logs in at once as one fixed local user, grants every permission asked for and calls
		/// back before returning with an empty result. The real SDK shows a login dialog and
		/// answers later, possibly cancelled or with an error.
		/// </summary>
		static void LogIn(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
		{
			AccessToken token = AccessToken.CurrentAccessToken;
			if (token == null) {
				token = new AccessToken();
				token.UserId = LocalUserId;
				AccessToken.CurrentAccessToken = token;
			}
			if (permissions != null) {
				foreach (string p in permissions)
					if (!token.granted.Contains(p))
						token.granted.Add(p);
			}
			if (callback != null)
				callback(new FBResult());
		}

		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback, IDictionary<string, string> formData = null)
		{
			Answer(query, method, formData, null, callback);
		}

		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback, WWWForm formData)
		{
			Answer(query, method, null, formData, callback);
		}

		/// <summary>
		/// Answers the few Graph queries the game sends in process, calling back before API returns
		/// and giving any other query an error result. The real SDK sends the request to the Graph
		/// server and calls back later.
		/// </summary>
		static void Answer(string query, HttpMethod method, IDictionary<string, string> fields, WWWForm form, FacebookDelegate<IGraphResult> callback)
		{
			FBResult result = new FBResult();
			AccessToken token = AccessToken.CurrentAccessToken;
			string score;
			int value;
			if (token == null) {
				result.Error = "Not logged in";
			} else if (method == HttpMethod.GET && query == "/me?fields=name") {
				result.RawResult = JsonSerializer.Serialize(new { id = token.UserId, name = Environment.UserName });
			} else if (method == HttpMethod.GET && IsKnownPicture(query, token)) {
				result.Texture = new Texture2D(50, 50);
			} else if (method == HttpMethod.POST && query == "/me/scores" && fields != null
				&& fields.TryGetValue("score", out score)
				&& int.TryParse(score, NumberStyles.Integer, CultureInfo.InvariantCulture, out value)) {
				scores[token.UserId] = value;
				result.RawResult = "{\"success\":true}";
			} else if (method == HttpMethod.GET && query == LeaderboardQuery) {
				var rows = scores.OrderByDescending(s => s.Value).Take(30)
					.Select(s => new { score = s.Value, user = new { id = s.Key, name = Environment.UserName } });
				result.RawResult = JsonSerializer.Serialize(new { data = rows });
			} else if (method == HttpMethod.POST && query == "/me/photos" && form != null) {
				photos.Add(form.data);
				result.RawResult = JsonSerializer.Serialize(new { id = token.UserId + "_" + photos.Count });
			} else {
				result.Error = "Unsupported request: " + method + " " + query;
			}
			if (result.Error != null)
				result.RawResult = JsonSerializer.Serialize(new { error = new { message = result.Error } });
			if (result.RawResult != null)
				result.ResultDictionary = Json.Deserialize(result.RawResult) as Dictionary<string, object>;
			if (callback != null)
				callback(result);
		}

		/// <summary>/me/picture, or /{id}/picture of the logged-in user or of a user with a kept score.</summary>
		static bool IsKnownPicture(string query, AccessToken token)
		{
			string[] parts = query.Split('/');
			if (parts.Length != 3 || parts[0] != "" || parts[2] != "picture")
				return false;
			string id = parts[1];
			return id == "me" || id == token.UserId || scores.ContainsKey(id);
		}
	}
}
