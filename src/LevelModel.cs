using UnityEngine;

/// <summary>
/// One level: its player and what it shows once the helicopter has landed.
/// </summary>
public class LevelModel : MonoBehaviour
{
	public PlayerModel player;
	public GameObject onGroundObject;

	public void OnReachedGround()
	{
		onGroundObject.SetActive(true);
	}
}
