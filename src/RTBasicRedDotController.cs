using UnityEngine;

/// <summary>
/// Base of the red dots: CheckRedDot decides, showRedDot/hideRedDot switch the redDot object.
/// </summary>
public class RTBasicRedDotController : MonoBehaviour
{
	public GameObject redDot;
	public bool isShowRedDot = false;

	public virtual void CheckRedDot()
	{
	}

	public void showRedDot()
	{
		isShowRedDot = true;
		redDot.SetActive(true);
	}

	public void hideRedDot()
	{
		isShowRedDot = false;
		redDot.SetActive(false);
	}
}
