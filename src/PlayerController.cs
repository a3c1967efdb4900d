using UnityEngine;

/// <summary>
/// Marks the player's jet.
/// </summary>
public class PlayerController : MonoBehaviour {
}
