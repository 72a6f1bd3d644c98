/*
 * Serializable two-value enum with the members pressa and loading.
 */
using UnityEngine;

[System.Serializable]
		public enum ChangeUserStatus {
		    pressa,
			loading
		}
