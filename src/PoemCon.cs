/*
 * While GameState.gameState is nonzero, shows one of four poem textures on a GUITexture in a 40
 * second cycle. Each cycle picks a different texture, places it beside the player, fades it in and
 * out, and tints it by the ambient light.
 */
using System;
using UnityEngine;

[Serializable]
public class PoemCon : MonoBehaviour
{
	public GUITexture poem;

	public Texture2D[] texture;

	private float timer;

	private int i;

	private float k;

	private float o;

	public PoemCon()
	{
		k = 0.9f;
		o = 0.8f;
	}

	public virtual void Start()
	{
		// timer starts past 40, so the first Update picks a texture at once. i leaves the loop at
		// 4, and adding 1 to 3 modulo 4 never repeats the previous index.
		timer = 100f;
		i = 0;
		for (; i < 4; i++)
		{
			Color color = poem.color;
			color.a = 0f;
			poem.color = color;
		}
	}

	public virtual void Update()
	{
		if (GameState.gameState != 0)
		{
			timer += Time.deltaTime;
			// Fades in from 5 to 25 seconds at 0.15 per second up to 0.5, fades out until 35 at
			// 0.25 per second, and holds from 35 to 40.
			if (timer < 25f && timer > 5f)
			{
				Color color = poem.color;
				if (poem.color.a < 0.5f)
				{
					color.a = poem.color.a + 0.15f * Time.deltaTime;
				}
				else
				{
					color.a = 0.5f;
				}
				poem.color = color;
			}
			else if (timer < 35f)
			{
				Color color = poem.color;
				if (poem.color.a > 0f)
				{
					color.a = poem.color.a - 0.25f * Time.deltaTime;
				}
				else
				{
					color.a = 0f;
				}
				poem.color = color;
			}
			else if (timer > 40f)
			{
				timer = 0f;
				i = (i + UnityEngine.Random.Range(1, 4)) % 4;
				poem.guiTexture.texture = texture[i];
				float height = GameInfo.theCamera.pixelRect.height;
				float left;
				// A square of 0.9 screen height, vertically centred, at 80% of the width when
				// walking forward and 20% otherwise.
				if (((PlayerOutput)GameInfo.thePlayer.GetComponent(typeof(PlayerOutput))).GetWalkDirection()) left = GameInfo.theCamera.pixelRect.width * o - 0.5f * height * k;
				else left = GameInfo.theCamera.pixelRect.width * (1f - o) - 0.5f * height * k;
				poem.pixelInset = new Rect(left, 0.5f * (1f - k) * height, height * k, height * k);
			}
			// The alpha is kept while the colour is replaced by white minus the ambient light.
			float alpha = poem.color.a;
			poem.color = Color.white - AmbientLight.ambientLight;
			Color tinted = poem.color;
			tinted.a = alpha;
			poem.color = tinted;
		}
	}
}
