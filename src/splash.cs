/*
 * Drives the startup screens as a state machine in Update, using m_startStatus and the shared
 * timer time: the disclaimer, then the first logo, each held for its configured time, then
 * loading. Coroutines cross-fade CanvasGroups, hiding the old one before showing the new one.
 * Entering loading starts FadeLast, which calls the save manager's Load after fade_time.
 * LoadingResults turns the save manager's saveMode into the next state, opening MAINMENU on
 * success or showing error and stop screens whose buttons retry, delete or save and return to
 * loading.
 */
using UnityEngine;
using System.Collections;
using LanleLia.Utility;
using UnityEngine.UI;
using LanleLia.Text;
using LanleLia.Save;
using UnityEngine.SceneManagement;




public enum StartStatus {
	disclaimer,
	logo_santa,
	logo_lanlelia,
	logo_unity,
	loading,
	load_error,
	load_ok,
	load_stop
}

[System.Serializable]
public class splash : MonoBehaviour {
	

	/// <summary>
	/// Starting state, editable in the Inspector; the field default is disclaimer, the first
	/// member.
	/// </summary>
	public StartStatus m_startStatus;
	
	/// <summary>
	/// Shared by every fade and by the FadeLast delay; with zero the fade loops never run and
	/// alphas are left unchanged.
	/// </summary>
	public float fade_time;
	
	public float disclaimer_time;
	public float santalogo_time;
	public float lanlelialogo_time;
	public float unitylogo_time;
	
	public TMPro.TextMeshProUGUI disclaimerText;
	public CanvasGroup disclaimerCanvasGroup;
	public CanvasGroup santaLogoCanvasGroup;
	public CanvasGroup lanleliaLogoCanvasGroup;
	public CanvasGroup unityLogoCanvasGroup;
	public CanvasGroup backgroundCanvasGroup;
	
	public CanvasGroup loadingCanvasGroup;
	public TMPro.TextMeshProUGUI loadingText;
	
	public CanvasGroup pressACanvasGroup;
	public TMPro.TextMeshProUGUI pressText;
	public TMPro.TextMeshProUGUI toStartText;
	
	public CanvasGroup loadErrorCanvasGroup;
	public Text explanationLoadErrorText;
	public Text retryLoadErrorText;
	public Text deleteLoadErrorText;
	
	public CanvasGroup loadStopCanvasGroup;
	public Text explanationLoadStopText;
	public Text saveLoadStopText;
	
	public CanvasGroup loadOkCanvasGroup;
	
	public Image crossLoadErrorImage;
	public Image circleLoadErrorImage;
	public Image crossLoadStopImage;
	
	/// <summary>
	/// Seconds spent in the current timed state; reset to 0 on each transition.
	/// </summary>
	private float time;
	
	private TextManager textManager;
	private LanleLia.Controller.ControllerManager linkToControllerManager;
	private LanleLia.Save.SaveManager linkToSaveManager;

	
	// Use this for initialization
	public void Start () {
		// Needs a scene object named "LanleLiaManager" carrying both managers and the IconManager.
		linkToControllerManager = GameObject.Find("LanleLiaManager").GetComponent<LanleLia.Controller.ControllerManager>();
		linkToSaveManager = GameObject.Find("LanleLiaManager").GetComponent<LanleLia.Save.SaveManager>();
	
		textManager = TextManager.GetInstance();
		
		disclaimerText.text = textManager.GetText("Disclaimer");
		
		retryLoadErrorText.text = textManager.GetText("LoadRetry");
		deleteLoadErrorText.text = textManager.GetText("LoadDelete");
		saveLoadStopText.text = textManager.GetText("LoadNewSave");
		
		loadingText.text = textManager.GetText("Loading");
		
		explanationLoadStopText.text = textManager.GetText("LoadFreeSpace");
		explanationLoadErrorText.text = textManager.GetText("LoadDataCorrupted");
		
		pressText.text = textManager.GetText("Press");
		toStartText.text = textManager.GetText("ToStart");
		
		crossLoadErrorImage.sprite = GameObject.Find("LanleLiaManager").GetComponent<IconManager>().GetIcon("Cross");
		circleLoadErrorImage.sprite = GameObject.Find("LanleLiaManager").GetComponent<IconManager>().GetIcon("Circle");
		crossLoadStopImage.sprite = GameObject.Find("LanleLiaManager").GetComponent<IconManager>().GetIcon("Cross");
		
		
		// Only the disclaimer fades in here, matching the default starting state.
		StartCoroutine(showCanvas(disclaimerCanvasGroup));
	}
	
	// Update is called once per frame
	public void Update () {
		// Any press outside loading skips straight to loading, except on the error and stop
		// screens, which take the cross button below.
		if (m_startStatus != StartStatus.loading && m_startStatus != StartStatus.load_error && m_startStatus != StartStatus.load_stop)
		if (linkToControllerManager.PressedCrossButton() || Input.GetMouseButtonDown(0) ) {
			time = 0;
			m_startStatus = StartStatus.loading;
			// Stopping coroutines halts any fade midway, so every alpha is then set directly and
			// the loading screen appears at once.
			StopAllCoroutines();
			disclaimerCanvasGroup.alpha = 0;
			santaLogoCanvasGroup.alpha = 0;
			lanleliaLogoCanvasGroup.alpha = 0;
			unityLogoCanvasGroup.alpha = 0;
			loadingCanvasGroup.alpha  = 1;
			
			StartCoroutine(FadeLast());
		}
		switch (m_startStatus) {
			case StartStatus.disclaimer:
				time += Time.deltaTime;
				// With disclaimer_time 3, the switch happens on the first frame after 3 s, and
				// switchCanvas then takes 2 × fade_time.
				if (time > disclaimer_time)
				{
					time = 0;
					m_startStatus = StartStatus.logo_santa;
					StartCoroutine (switchCanvas(disclaimerCanvasGroup, santaLogoCanvasGroup));
				}
				break;
			case StartStatus.logo_santa:
				time += Time.deltaTime;
				if(time > santalogo_time) {
					time = 0;
					// Goes straight to loading after the first logo, so logo_lanlelia and
					// logo_unity are only reached if set as the starting state.
					m_startStatus = StartStatus.loading;
					StartCoroutine(switchCanvas(santaLogoCanvasGroup, loadingCanvasGroup));
					// Runs alongside switchCanvas, so Load starts once the logo has faded out, as
					// the loading canvas begins fading in.
					StartCoroutine(FadeLast());
				}
				break;
			case StartStatus.logo_lanlelia:
				time += Time.deltaTime;
				if(time > lanlelialogo_time) {
					time = 0;
					m_startStatus = StartStatus.logo_unity;
					StartCoroutine (switchCanvas(lanleliaLogoCanvasGroup, unityLogoCanvasGroup));
				}
				break;
			case StartStatus.logo_unity:
				time += Time.deltaTime;
				if(time > unitylogo_time) {
					time = 0;
					m_startStatus = StartStatus.loading;
					StartCoroutine(switchCanvas(unityLogoCanvasGroup, loadingCanvasGroup));
					StartCoroutine(FadeLast());
				}
				break;
			// Update does nothing here; leaving this state depends on LoadingResults.
			case StartStatus.loading:
				break;
			case StartStatus.load_error:
				if (linkToControllerManager.TriggeredCrossButton())
				{
					// Cross retries Load; circle calls Delete, which starts no Load here, so the
					// next state again comes from LoadingResults.
					linkToSaveManager.Load();
					m_startStatus = StartStatus.loading;
					StartCoroutine(switchCanvas(loadErrorCanvasGroup, loadingCanvasGroup));
				}
				else if(linkToControllerManager.TriggeredCircleButton())
				{
					linkToSaveManager.Delete();
					m_startStatus = StartStatus.loading;
					StartCoroutine(switchCanvas(loadErrorCanvasGroup, loadingCanvasGroup));
				}
				break;
			case StartStatus.load_stop:
				if (linkToControllerManager.TriggeredCrossButton())
				{
					// Saving returns to loading; LoadingResults decides what follows.
					linkToSaveManager.Save();
					m_startStatus = StartStatus.loading;
					StartCoroutine(switchCanvas(loadStopCanvasGroup, loadingCanvasGroup));
				}
				break;
			case StartStatus.load_ok:
				break;
			// All eight StartStatus members have cases, so this only catches values cast from
			// out-of-range integers.
			default:
				LanleLia.Utility.OnScreenLog.Add("Status not managed");
				break;
		}
	}
	
	/// <summary>
	/// Reads saveMode: newSave saves and stays in loading for a later result, loadSuccess loads
	/// MAINMENU straight away without waiting for the fade it starts, and loadError and stopSave
	/// show their screens; other modes change nothing.
	/// </summary>
	public void LoadingResults()
	{
		LanleLia.Utility.OnScreenLog.Add("Loading results: mode -> " + linkToSaveManager.saveMode);
		switch(linkToSaveManager.saveMode)
		{
			case LanleLia.Save.saveMgrMode.newSave:
				linkToSaveManager.Save();
				m_startStatus = StartStatus.loading;
				break;
			case LanleLia.Save.saveMgrMode.loadSuccess:
				//go to the next state
				m_startStatus = StartStatus.load_ok;
				StartCoroutine(switchCanvas(loadingCanvasGroup, loadOkCanvasGroup));
				SceneManager.LoadScene("MAINMENU");
				break;
			case LanleLia.Save.saveMgrMode.loadError:
				m_startStatus = StartStatus.load_error;
				StartCoroutine(switchCanvas(loadingCanvasGroup, loadErrorCanvasGroup));
				break;
			case LanleLia.Save.saveMgrMode.stopSave:
				m_startStatus = StartStatus.load_stop;
				StartCoroutine(switchCanvas(loadingCanvasGroup, loadStopCanvasGroup));
				break;
		}
	}
	
	/// <summary>
	/// Either argument may be null; the show starts only after the hide completes, so a full switch
	/// takes 2 × fade_time.
	/// </summary>
	public IEnumerator switchCanvas(CanvasGroup oldOne, CanvasGroup newOne) {
		if (oldOne != null)
			yield return StartCoroutine(hideCanvas(oldOne));
		if (newOne != null)
			yield return StartCoroutine(showCanvas(newOne));
	}
	
	public IEnumerator showCanvas(CanvasGroup newOne)
	{
		// Interaction is enabled before the fade, and Mathf.Lerp clamps t / fade_time, so the
		// final frame lands exactly on 1; with fade_time 0.5, alpha is 0.5 at 0.25 s.
		newOne.interactable = true;
		newOne.blocksRaycasts = true;
		float t = 0;
		while ( t < fade_time) {
			t += Time.deltaTime;
			newOne.alpha = Mathf.Lerp(0, 1, t / fade_time);
			yield return null;
		}
	}
	
	public IEnumerator hideCanvas(CanvasGroup oldOne) {
		// Interaction is disabled at once, so a fading screen takes no clicks.
		oldOne.interactable = false;
		oldOne.blocksRaycasts = false;
		float t = 0;
		while ( t < fade_time) {
			t += Time.deltaTime;
			oldOne.alpha = Mathf.Lerp(1, 0, t / fade_time );
			yield return null;
		}
	}
	
	/// <summary>
	/// Waits fade_time, then fades alpha in like showCanvas, but leaves interactable and
	/// blocksRaycasts untouched.
	/// </summary>
	public IEnumerator showCanvasBackground(CanvasGroup newOne)
	{
		float t = 0;
		while(t < fade_time)
		{
			t += Time.deltaTime;
			yield return null;
		}
		
		t = 0;
		while ( t < fade_time) {
			t += Time.deltaTime;
			newOne.alpha = Mathf.Lerp(0, 1, t / fade_time);
			yield return null;
		}
	}
	
	public IEnumerator FadeLast() {
		yield return new WaitForSeconds(fade_time);
		// Loading starts only after the delay, the same fade_time length that the hide step of
		// switchCanvas uses.
		linkToSaveManager.Load();
	}
}
