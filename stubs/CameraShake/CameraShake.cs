// Stand-in for the CameraShake script: shake() shakes the object's position briefly (a DOTween shake) and leaves it where it was.
using DG.Tweening;
using UnityEngine;

public class CameraShake : MonoBehaviour
{
	public float shakeDuration = 0.3f;
	public float shakeAmount = 10f;

	public void shake()
	{
		transform.DOShakePosition(shakeDuration, new Vector3(shakeAmount, shakeAmount, 0f));
	}
}
