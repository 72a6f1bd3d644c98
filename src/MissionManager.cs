using UnityEngine;

/// <summary>
/// Mission settings that a scene hands on to the level scene.
/// </summary>
public class MissionManager : MonoBehaviour
{
	public static bool showPostcard;
	public static int selectedScene;
}
