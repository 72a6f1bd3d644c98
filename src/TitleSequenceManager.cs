/*
 * Runs an opening title sequence. The theme starts partway through its timeline and fades in.
 * DoTitleSequence then walks charsProperties, reusing one instantiated character whose
 * titleSeqAnimation receives each entry's textures and timing. For each entry it starts FadeTitle
 * and FadeBG, which both read currentAnim.duration, so that value is set before they start. After
 * the loop the audio and screen fade out, MissionManager statics are set and the LEVEL scene
 * loads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LanleLia.Text;
using UnityEngine.SceneManagement;
using FMODUnity;


/// <summary>
/// Per-entry data: titString is a text key that is looked up and upper-cased, titName is shown as
/// is on a larger bold line below it, and the four textures are copied to titleSeqAnimation.
/// </summary>
[System.Serializable]
public class CHARPROPERTIES
{
	public string titString;
	public string titName;

	public Texture2D maskTexture;
	public Texture2D occlTexture;
	public Texture2D emisTexture;
	public Texture2D BGTexture;
}

[System.Serializable]
public class TitleSequenceManager : MonoBehaviour
{
	public StudioEventEmitter openingTheme;

	/// <summary>
	/// Seconds into the theme; Start multiplies by 1000 because SetTimelinePosition takes
	/// milliseconds, so 53 becomes 53000.
	/// </summary>
	public int startSecond = 53;
	public float waitTime = 3f;


	private TextManager textmanager;
	[SerializeField]
	public GameObject character;

	[SerializeField]
	public FadeInOut fadeOut;

	[SerializeField]
	public Texture2D[] BGS;
	[SerializeField]
	public Renderer BG;
	[SerializeField]
	public float BGfade = 0.3f;

	[SerializeField]
	public CHARPROPERTIES[] charsProperties = new CHARPROPERTIES[10];

	[SerializeField]
	public TMPro.TextMeshProUGUI openingCreditsText;

	[SerializeField]
	public float textVertScrollSpeed = 3;
	[HideInInspector]
	public float textPosY;
	[SerializeField]
	public float charDuration = 1;
	[SerializeField]
	public float charFadeTime = 1;
	[SerializeField]
	public float logoDuration = 5;
	[SerializeField]
	public float finalFadeDuration = 4;

	[SerializeField]
	public GameObject currentChar;
	[SerializeField]
	public titleSeqAnimation currentAnim;

	/// <summary>
	/// Static, so the value persists across scene loads; Awake deactivates this object when it is
	/// false.
	/// </summary>
	public static bool showTitles = false;
	public bool debugTitles = true;
	public float pauseTime = 0.5f;

	public float charPositionX = 200f;
	
	public float charLocalScaleX = 480f;
	public float charLocalScaleY = 270f;

	public void Awake()
	{
		// In editor debug builds debugTitles may switch titles on, but a true value is never
		// switched off here.
		if(!showTitles && Debug.isDebugBuild && Application.isEditor)
			showTitles = debugTitles;
		gameObject.SetActive(showTitles);
	}

	public void Start()
	{
		openingTheme.Play();
		openingTheme.SetTimelinePosition(startSecond * 1000);

		StartCoroutine(FadeAudio(false, 1));

		textmanager = TextManager.GetInstance();
		openingCreditsText.text = string.Empty;
		Color bgColor = BG.material.color;
		bgColor.a = 0;
		BG.material.color = bgColor;

		textPosY = openingCreditsText.rectTransform.position.y;

        if (textmanager.needSpecialFont())
			foreach (ChangeFont cf in gameObject.GetComponentsInChildren<ChangeFont>(true))
				cf.ChangeFontToArial();

        StartCoroutine(DoTitleSequence());		
	}

	public IEnumerator DoTitleSequence()
	{
		yield return new WaitForSeconds(waitTime);
		currentChar = Instantiate(character, new Vector3(charPositionX, 0 , 0), Quaternion.identity);
		currentAnim = currentChar.GetComponent<titleSeqAnimation>();

		// Zeroing pauseTime skips the pause before the first entry; it is restored at the top of
		// each iteration, so with 0.5 every later entry waits 0.5 s.
		float savePauseTime = pauseTime;
		pauseTime = 0;

		bool right = true;

		for (int i = 0; i < charsProperties.Length; i++)
        {
			if (pauseTime > 0)
				yield return new WaitForSeconds(pauseTime);
			pauseTime = savePauseTime;
			// The first else binds to if (right) and the second to if (i < 10). Entries below 10
			// alternate: right at +charPositionX, left at -charPositionX and mirrored by a
			// negative X scale. Later entries sit unmirrored at x = 0.
			if (i < 10)
			if (right) {
				currentChar.transform.localScale = new Vector3(charLocalScaleX, charLocalScaleY, 1);
                Vector3 charPos = currentChar.transform.position;
                charPos.x = charPositionX;
                currentChar.transform.position = charPos;
            } else {
				currentChar.transform.localScale = new Vector3(-charLocalScaleX, charLocalScaleY, 1);
                Vector3 charPos = currentChar.transform.position;
                charPos.x = -charPositionX;
                currentChar.transform.position = charPos;
            }
            else
			{
				currentChar.transform.localScale = new Vector3(charLocalScaleX, charLocalScaleY, 1);
                Vector3 charPos = currentChar.transform.position;
                charPos.x = 0;
                currentChar.transform.position = charPos;
            }
            currentAnim.maskTexture = charsProperties[i].maskTexture;
			currentAnim.occlTexture = charsProperties[i].occlTexture;
			currentAnim.emisTexture = charsProperties[i].emisTexture;
			currentAnim.BGTexture   = charsProperties[i].BGTexture;

			// With charDuration 1, entries 0 to 8 last 1 s, entry 9 lasts 3 s, and later entries
			// use logoDuration with their fade-out disabled.
			if (i < 9)
				currentAnim.duration = charDuration;
			else if (i == 9)
				currentAnim.duration = charDuration + 2;
			else
			{
				currentAnim.duration = logoDuration;
				currentAnim.fadeout = false;
			}


			currentAnim.fadeTime = charFadeTime;
			// Initialize applies the textures and starts the animation, so the fields above must
			// be set first.
			currentAnim.Initialize();
			if (i < 10)
				StartCoroutine(FadeTitle(right, i));
			StartCoroutine(FadeBG(i));
			// For the logo the wait ends finalFadeDuration early so the final fade overlaps it:
			// with 5 and 4, the loop ends 1 s in and the fade fills the last 4 s.
			if (i < 10)
				yield return new WaitForSeconds(currentAnim.duration);
			else
				yield return new WaitForSeconds(currentAnim.duration - finalFadeDuration);

			right = !right;

		}
		// Audio fades over finalFadeDuration - 1, which is 3 s with the defaults, so it finishes
		// before the scene load 4 s later.
		StartCoroutine(FadeAudio(true, finalFadeDuration-1));
		fadeOut.fadeOut();
		yield return new WaitForSeconds(finalFadeDuration);
		MissionManager.showPostcard = false;
		MissionManager.selectedScene = (int)LEVEL.Two;
		SceneManager.LoadSceneAsync("LEVEL");
	}

	public IEnumerator FadeTitle(bool right, int i)
	{
		float t = 0;
		Color mainColor = openingCreditsText.color;
		mainColor.a = 0;

		openingCreditsText.text = textmanager.GetText(charsProperties[i].titString).ToUpper()
			+ "\n<size=+18><b>" + charsProperties[i].titName + "</b></size>";
		// Text entries use "<br>" for line breaks, upper-cased above; TextMesh Pro is given real
		// newlines instead.
		openingCreditsText.text = openingCreditsText.text.Replace("<BR>", "\n");
        Vector3 textPos = openingCreditsText.rectTransform.position;
        textPos.y = textPosY;
        openingCreditsText.rectTransform.position = textPos;

		// A character on the right gets left-aligned text, and one on the left gets right-aligned
		// text.
		if (right)
			openingCreditsText.alignment = TMPro.TextAlignmentOptions.Left;
        else
			openingCreditsText.alignment = TMPro.TextAlignmentOptions.Right;


		// Alpha rises from 0 to 1 over charFadeTime and falls back to 0 during the last
		// charFadeTime of duration, while the text drifts down textVertScrollSpeed units per
		// second. With duration and charFadeTime both 1, the fall applies from the start, so at t
		// = 0.8 alpha is 0.2 and the peak is about 0.5.
		while ( t < currentAnim.duration)
		{
			t += Time.deltaTime;
			mainColor.a = Mathf.Lerp(0, 1, t / charFadeTime);
			float scrollVal = openingCreditsText.rectTransform.position.y - Time.deltaTime * textVertScrollSpeed;
            Vector3 scrolledPos = openingCreditsText.rectTransform.position;
			scrolledPos.y = scrollVal;
			openingCreditsText.rectTransform.position = scrolledPos;

			if (t > currentAnim.duration - charFadeTime)
				mainColor.a = 1 - (t - (currentAnim.duration - charFadeTime)) / charFadeTime;
			openingCreditsText.color = mainColor;
			yield return null;
		}
	}

	/// <summary>
	/// Each call picks a random tint with every channel from 0.5 to 1, peaks at alpha BGfade, and
	/// scrolls the texture 0.01 units per second from a zero offset.
	/// </summary>
	public IEnumerator FadeBG(int i )
	{
		float t = 0;

		BG.material.SetTexture("_MainTex", BGS[i]);

		Color mainColor = new Color(Random.Range(0.5f, 1f), Random.Range(0.5f, 1f), Random.Range(0.5f, 1f));
		mainColor.a = 0;
		float offset = 0f;
		BG.material.SetTextureOffset("_MainTex", new Vector2(0, 0));
		while (t < currentAnim.duration)
		{
			t += Time.deltaTime;
			mainColor.a = Mathf.Lerp(0, BGfade, t / charFadeTime);
			offset += Time.deltaTime / 100;
			BG.material.SetTextureOffset("_MainTex", new Vector2(offset, 0));
			if (t > currentAnim.duration - charFadeTime)
				mainColor.a = (1 - (t - (currentAnim.duration - charFadeTime)) / charFadeTime) * BGfade;
			BG.material.color = mainColor;
			yield return null;
		}
	}

	public IEnumerator FadeAudio(bool fadingOut, float fadeDuration)
	{
		float t = 0;
		while (t < fadeDuration)
		{
			t += Time.deltaTime;
			// Falls from 1 to 0 over fadeDuration; it is inverted for a fade-in.
			float fadeVal = (fadeDuration - t) / fadeDuration;
			if (!fadingOut)
				fadeVal = 1 - fadeVal;
			// Volume is set only while t < finalFadeDuration; a zero fadeDuration skips the loop
			// and leaves the volume unchanged.
			if (t < finalFadeDuration)
				openingTheme.SetParameter("volume", fadeVal);
			yield return null;
		}

	}

}
