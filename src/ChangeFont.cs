using UnityEngine;
using TMPro;

/// <summary>
/// Switches the text on this object to Arial, for languages whose letters the game's font lacks.
/// </summary>
public class ChangeFont : MonoBehaviour
{
	public TMP_FontAsset arialFont;

	public void ChangeFontToArial()
	{
		GetComponent<TextMeshProUGUI>().font = arialFont;
	}
}
