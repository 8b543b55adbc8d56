/*
 * Makes the attached camera clear only depth on start; changeCameraSetting switches it to clear
 * nothing, so earlier frames stay drawn.
 */
using UnityEngine;

public class ChangeMaskCameraSetting : MonoBehaviour
{
	private void Start()
	{
		this.maskCamera = base.transform.GetComponent<Camera> ();
		this.maskCamera.clearFlags = CameraClearFlags.Depth;
	}

	public void changeCameraSetting()
	{
		this.maskCamera = base.transform.GetComponent<Camera> ();
		this.maskCamera.clearFlags = CameraClearFlags.Nothing;
	}

	protected Camera maskCamera;
}
