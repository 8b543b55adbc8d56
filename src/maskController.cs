/*
 * Cycles the Image material's _Mask texture through the mask array, advancing one entry every
 * timeScale seconds and wrapping after the last.
 */
using UnityEngine;
using UnityEngine.UI;

public class maskController : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
		this.Cycle ();
	}

	public void Cycle()
	{
		if (this.timeInterval > 0f)
		{
			this.timeInterval -= Time.deltaTime;
			return;
		}
		// The first swap shows mask[1], because index starts at 0.
		this.index = (this.index + 1) % this.mask.Length;
		this.img.material.SetTexture ("_Mask", this.mask [this.index]);
		this.timeInterval = this.timeScale;
	}

	public Texture[] mask;

	private int index;

	public Image img;

	public float timeScale = 0.13f;

	private float timeInterval = 0.13f;
}
