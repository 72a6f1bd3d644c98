/*
 * Fades and slowly zooms a title card. Initialize puts four textures on this renderer's own
 * material instance and starts Animate, which uses duration and fadeTime, so the caller sets those
 * first. Alpha rises over fadeTime and, if fadeout is set, falls over the last fadeTime.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class titleSeqAnimation: MonoBehaviour
{
	[SerializeField]
	public Material titMaterial;
	private float offset;

	[SerializeField]
	public Texture2D maskTexture;
	[SerializeField]
	public Texture2D occlTexture;
	[SerializeField]
	public Texture2D emisTexture;
	[SerializeField]
	public Texture2D BGTexture;

	[SerializeField]
	public bool fadeout = true;

	[HideInInspector]
	public float fadeTime;
	[HideInInspector]
	public float duration;

	[SerializeField]
	public float bgOffsetSpeed = 50;

	public void Initialize()
	{
		titMaterial = GetComponent<Renderer>().material;

		titMaterial.SetTexture("_MainTex", maskTexture);
		titMaterial.SetTexture("_OcclusionMap", occlTexture);
		titMaterial.SetTexture("_EmissionMap", emisTexture);
		titMaterial.SetTexture("_DetailAlbedoMap", BGTexture);
		offset = 0f;
		titMaterial.SetTextureOffset("_DetailAlbedoMap", new Vector2(0, 0));

		StartCoroutine(Animate());
	}

	public IEnumerator Animate()
	{

		float t = 0;
		Color mainColor = titMaterial.color;
		mainColor.a = 0;
		while(t < duration)
		{
			t += Time.deltaTime;
			mainColor.a = Mathf.Lerp(0, 1, t / fadeTime);
			// Scale grows by a factor of 1 + dt / (100 - bgOffsetSpeed) each frame, about 2% per
			// second at 50, and the detail texture scrolls at the same rate; bgOffsetSpeed must
			// stay below 100.
			transform.localScale = transform.localScale * (1 + Time.deltaTime / (100-bgOffsetSpeed));
			offset += Time.deltaTime / (100 - bgOffsetSpeed);
			titMaterial.SetTextureOffset("_DetailAlbedoMap", new Vector2(offset, 0));
			if (t > duration - fadeTime && fadeout)
				mainColor.a = 1 - (t - (duration - fadeTime)) / fadeTime;
			titMaterial.SetColor("_Color", mainColor);
			yield return null;
		}


	}
}
