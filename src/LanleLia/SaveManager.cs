/*
 * Load, Save and Delete each set saveMode, then start ReportResult, which waits a frame and calls
 * LoadingResults on the splash found in the scene. Load gives newSave with no file and loadSuccess
 * only when the whole content equals saveHeader. It gives loadError otherwise, or on I/O or access
 * errors. Save writes the header and gives loadSuccess, or stopSave on those errors.
 */
using System.Collections;
using System.IO;
using UnityEngine;

namespace LanleLia.Save
{
	[System.Serializable]
	public enum saveMgrMode {
		newSave,
		loadSuccess,
		loadError,
		stopSave
	}

	/// <summary>
	/// Keeps the one save file in Application.persistentDataPath. Each call sets saveMode and, as a
	/// console's save calls do, reports it to the splash on a later frame.
	/// </summary>
	public class SaveManager : MonoBehaviour
	{
		private const string saveHeader = "LanleLia save 1";

		public saveMgrMode saveMode;

		private string SavePath
		{
			get { return Path.Combine(Application.persistentDataPath, "save.dat"); }
		}

		public void Load()
		{
			try
			{
				if (!File.Exists(SavePath))
					saveMode = saveMgrMode.newSave;
				else
					saveMode = File.ReadAllText(SavePath) == saveHeader ? saveMgrMode.loadSuccess : saveMgrMode.loadError;
			}
			catch (System.Exception e) when (e is IOException || e is System.UnauthorizedAccessException)
			{
				saveMode = saveMgrMode.loadError;
			}
			StartCoroutine(ReportResult());
		}

		public void Save()
		{
			try
			{
				Directory.CreateDirectory(Application.persistentDataPath);
				File.WriteAllText(SavePath, saveHeader);
				saveMode = saveMgrMode.loadSuccess;
			}
			catch (System.Exception e) when (e is IOException || e is System.UnauthorizedAccessException)
			{
				saveMode = saveMgrMode.stopSave;
			}
			StartCoroutine(ReportResult());
		}

		public void Delete()
		{
			File.Delete(SavePath);
			saveMode = saveMgrMode.newSave;
			StartCoroutine(ReportResult());
		}

		private IEnumerator ReportResult()
		{
			// Waiting one frame lets the calling method return before the splash reacts.
			yield return null;
			FindObjectOfType<splash>().LoadingResults();
		}
	}
}
