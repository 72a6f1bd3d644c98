using UnityEngine;

namespace LanleLia.Controller
{
	/// <summary>
	/// The pad's cross and circle buttons, read from Input.
	/// </summary>
	public class ControllerManager : MonoBehaviour
	{
		public bool PressedCrossButton()
		{
			return Input.GetButton("Cross");
		}

		public bool TriggeredCrossButton()
		{
			return Input.GetButtonDown("Cross");
		}

		public bool TriggeredCircleButton()
		{
			return Input.GetButtonDown("Circle");
		}
	}
}
