using UnityEngine;

/// <summary>
/// The icon that shows a pickup on the map.
/// </summary>
public class MapMarker : MonoBehaviour
{
	public GameObject marker;

	public void hide()
	{
		marker.SetActive(false);
	}
}
