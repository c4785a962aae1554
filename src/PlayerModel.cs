using UnityEngine;

/// <summary>
/// The player's health in a level.
/// </summary>
public class PlayerModel : MonoBehaviour
{
	public float hitPoints = 100f;
	public float maximumHitPoints = 100f;
}
