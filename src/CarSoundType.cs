/*
 * Serializable enum naming four car sound categories: Large, Medium, Small and Sporty.
 */
using UnityEngine;

[System.Serializable]
		               public enum CarSoundType {
	                       Large, 
	                       Medium, 
	                       Small, 
	                       Sporty
		               }
