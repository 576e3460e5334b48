// Stands in for the Facebook SDK for Unity (Facebook.Unity): nobody is signed in to Facebook here, so a login ends
// cancelled, there is no access token, a share is refused, and no Graph request or app request is made.
// The login dialog takes the app to the background and back, as on a device.
using System;
using System.Collections.Generic;

namespace Facebook.Unity
{
	public enum HttpMethod { GET }

	public interface IResult
	{
		string RawResult { get; }
		string Error { get; }
	}

	public interface ILoginResult : IResult { }

	public interface IAppRequestResult : IResult { }

	public interface IShareResult : IResult { }

	class CancelledResult : ILoginResult
	{
		public string RawResult { get { return "{\"cancelled\":true}"; } }
		public string Error { get { return null; } }
	}

	class RefusedResult : IShareResult
	{
		public string RawResult { get { return "{}"; } }
		public string Error { get { return "Not logged in"; } }
	}

	public class AccessToken
	{
		public static AccessToken CurrentAccessToken { get { return null; } }
		public string UserId { get; }
		public string TokenString { get; }
		public DateTime ExpirationTime { get; }
	}

	public static class FB
	{
		public static bool IsInitialized { get; private set; }
		public static bool IsLoggedIn { get { return false; } }
		public static string AppId { get { return ""; } }

		public static void Init(Action onInitComplete)
		{
			IsInitialized = true;
			onInitComplete();
		}

		public static void LogInWithReadPermissions(IEnumerable<string> permissions, Action<ILoginResult> callback)
		{
			UnityEngine.Host.Pause(true);
			UnityEngine.Host.Pause(false);
			callback(new CancelledResult());
		}

		public static void LogOut() { }

		public static void ShareLink(Uri contentURL, string contentTitle, string contentDescription, Uri photoURL, Action<IShareResult> callback)
		{
			if (!IsLoggedIn) callback(new RefusedResult());
		}

		public static void API(string query, HttpMethod method, Action<IResult> callback) { }

		public static void AppRequest(string message, IEnumerable<string> to, IEnumerable<object> filters, IEnumerable<string> excludeIds,
			int? maxRecipients, string data, string title, Action<IAppRequestResult> callback) { }
	}
}
