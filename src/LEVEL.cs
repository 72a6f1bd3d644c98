/*
 * Serializable level enum; Tutorial is 3, after One to Three, and (int)LEVEL.Two gives 1.
 */
using UnityEngine;


	[System.Serializable]
	public enum LEVEL {
		One = 0,
		Two = 1,
		Three = 2,
		Tutorial = 3
	}
