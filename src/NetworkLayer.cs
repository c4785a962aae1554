using System.Text;
using UnityEngine;

/// <summary>
/// Posts to the ad server. serverURLs is set in the inspector, by call number: 3 is the bidding
/// call.
/// </summary>
public class NetworkLayer : MonoBehaviour
{
	public string[] serverURLs = new string[0];

	public WWW syncWithServer(int url, string json)
	{
		return new WWW(serverURLs[url], Encoding.UTF8.GetBytes(json));
	}
}
