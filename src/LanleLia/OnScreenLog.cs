using UnityEngine;

namespace LanleLia.Utility
{
	/// <summary>
	/// Shows a line to the player, through the engine's log.
	/// </summary>
	public static class OnScreenLog
	{
		public static void Add(string text)
		{
			Debug.Log(text);
		}
	}
}
