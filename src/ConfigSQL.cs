using UnityEngine;

public class ConfigSQL {

	/// <summary>
	/// The data folder of the client's files.
	/// </summary>
	public static string path {
		get { return Application.persistentDataPath; }
	}
}
