using UnityEngine;

namespace LanleLia.Utility
{
	/// <summary>
	/// Button icons set in the Inspector, found by sprite name.
	/// </summary>
	public class IconManager : MonoBehaviour
	{
		public Sprite[] icons;

		public Sprite GetIcon(string iconName)
		{
			return System.Array.Find(icons, icon => icon.name == iconName);
		}
	}
}
