using UnityEngine;

public class CALogManager
{
	public enum LogType
	{
		DEV,
		INFO
	}

	private static CALogManager _instance;
	public static CALogManager Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new CALogManager();
			}
			return _instance;
		}
	}

	/// <summary>
	/// Writes one line: type, class and method, then the message and its detail.
	/// </summary>
	public void Log(LogType type, string className, string method, string message, string detail)
	{
		Debug.Log("[" + type + "] " + className + "." + method + ": " + message + " " + detail);
	}
}
