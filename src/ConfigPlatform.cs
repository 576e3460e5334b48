/*
 * Static pass-through wrappers over System.IO File and Directory calls, plus one call that closes
 * the TCP client connection. Each method hands its path straight to the framework with no checks,
 * so framework exceptions reach the caller unchanged.
 */
using System.IO;

/// <summary>
/// File access of the client's data files, and closing the socket.
/// </summary>
public class ConfigPlatform {

	public static bool Exists (string path) {
		return File.Exists (path);
	}

	public static string ReadAllText (string path) {
		return File.ReadAllText (path);
	}

	public static byte[] ReadAllBytes (string path) {
		return File.ReadAllBytes (path);
	}

	public static void WriteAllText (string path, string text) {
		File.WriteAllText (path, text);
	}

	public static void WriteAllBytes (string path, byte[] bytes) {
		File.WriteAllBytes (path, bytes);
	}

	/// <summary>
	/// Returns an open FileStream that the caller owns and must dispose; an existing file is
	/// truncated.
	/// </summary>
	public static FileStream Create (string path) {
		return File.Create (path);
	}

	public static void FileDelete (string path) {
		File.Delete (path);
	}

	public static bool DirectoryExists (string path) {
		return Directory.Exists (path);
	}

	public static void CreateDirectory (string path) {
		Directory.CreateDirectory (path);
	}

	/// <summary>
	/// Deletes recursively, so every file and subdirectory inside goes with the directory, not only
	/// an empty one.
	/// </summary>
	public static void DirectoryDelete (string path) {
		Directory.Delete (path, true);
	}

	public static string[] GetDirectories (string path) {
		return Directory.GetDirectories (path);
	}

	public static string[] GetFiles (string path) {
		return Directory.GetFiles (path);
	}

	/// <summary>
	/// EnergyCount.Reconnect calls this before choosing what to show.
	/// </summary>
	public static void closeSocket () {
		TCP.ClientConnection.closeConnection ();
	}
}
