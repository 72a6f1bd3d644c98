/// <summary>
/// Serializable enum with two modes, normal and night.
/// </summary>
[System.Serializable]
	public enum GameMode {
        normal,
		night
	}
