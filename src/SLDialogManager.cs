/*
 * Plays a list of dialog lines in a UI box, one line at a time. ShowDialogs stores the lines and
 * callbacks, hides the texts and starts IEShowDialog at index 0. The coroutine fades out the
 * previous text, fires the start callback, sets the portrait and title, types the translated
 * content and finally opens canJumpToNextDialog. DialogButtoTapped acts only once that flag is
 * open; it fires the end callbacks and then either starts the next line or ends the dialog.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// isEndDialog ends the sequence after this line even if more lines follow. endingTriggerEvent runs
/// when the player taps past this line.
/// </summary>
[Serializable]
public class SLSceneDialog_Dialog {
	
	public string title;
	public string content;
	public bool isDirectionInTheLeft = true;
	public bool isEndDialog = false;
	public bool showHeadImage = true;
	public UnityEngine.Events.UnityEvent endingTriggerEvent = null;
}

public class SLDialogManager : MonoBehaviour {

	public CanvasGroup dialogBoxCanvasGroup;
	public Text title;
	public Text content;
	public Image indicator;
	public Button confirmButton;
	// The head images for left direction and right direction
	public Image headImageLeft;
	public Image headImageRight;

	public Sprite[] characterImage;

    public Transform backgroundImg;


	private Action<SLDialogManager, int> _singleTextEndEvent; // In parameter SLDialogManager is the dialog manager itself, int is the index of the dialog
	private Action<SLDialogManager, int> _singleTextStartEvent; // In parameter SLDialogManager is the dialog manager itself, int is the index of the dialog
	private Action<SLDialogManager> _dialogEndEvent; // In Parameter SLDialogManager is the dialog manager itself 
	private List<SLSceneDialog_Dialog> _dialogs;
	private string _dialogName;
	private int currentTextIndex = 0;
	/// <summary>
	/// Set only at the end of IEShowDialog and cleared on the first accepted tap, so taps during
	/// fades or typing are ignored and one line can't be skipped twice.
	/// </summary>
	private bool canJumpToNextDialog = false;
	private bool isDirectionInLeft;

	
	/// <summary>
	/// Scales most fade and wait times, so 0.3f * 0.25 gives 0.075 s. The 0.5 s typing and the 0.55
	/// s wait are not scaled.
	/// </summary>
	float ratio = 0.25f;

	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnEnable()
	{
    }
	
	void OnDisable()
	{

	}
	
	public void OnGameControllerFocus()
	{
		List<Button> buttonsInChild = new List<Button>(transform.GetComponentsInChildren<Button>());
	}
	
	public void OnGameControllerLostFocus()
	{
		
	}
	
	public void ShowDialogs(List<SLSceneDialog_Dialog> ds, string dsName, Action<SLDialogManager,int> singleStart, Action<SLDialogManager,int> singleEnd, Action<SLDialogManager> dialogEnd)
	{
		_dialogs = ds;
		_dialogName = dsName;
		currentTextIndex = 0;

		// Reads ds[0] directly, so the list must hold at least one line.
		ShowCharacterImageLeftOrRight(ds[0].showHeadImage, ds[0].isDirectionInTheLeft, ds[0].title);//第一个对话

        _singleTextStartEvent = singleStart;
		_singleTextEndEvent = singleEnd;
		_dialogEndEvent = dialogEnd;

        title.color = new Color(1, 1, 1, 0);
        content.color = new Color(1, 1, 1, 0);
        indicator.color = new Color(1, 1, 1, 0);

		StartCoroutine(IEShowDialog(0));
	}

	/// <summary>
	/// With showHeadImage false both portraits are hidden. Otherwise only the given side is shown,
	/// with its sprite picked from the title, and the background's x scale flips to -1 for the
	/// right side.
	/// </summary>
	public void ShowCharacterImageLeftOrRight(bool showHeadImage, bool isDirectionInLeft, string name)
	{
		if (!showHeadImage)
		{
			headImageLeft.gameObject.SetActive(false);
			headImageRight.gameObject.SetActive(false);
			return;
		}

		if (isDirectionInLeft)
		{
			headImageLeft.gameObject.SetActive(true);
            headImageLeft.sprite = getCharacterImage (name);
			
			headImageRight.gameObject.SetActive(false);
            backgroundImg.localScale = new Vector3 (1, 1, 1);
		}
		else
		{
			headImageLeft.gameObject.SetActive(false);

            //右边头像
			headImageRight.gameObject.SetActive(true);
            headImageRight.sprite = getCharacterImage (name);
            backgroundImg.localScale = new Vector3 (-1, 1, 1);

		}
	}

    public Sprite getCharacterImage(string name)
    {
        Sprite sp = null;
        // Unknown names fall back to the first sprite. characterImage needs at least five entries
        // for the last case.
        switch (name)
        {
            case "xx1":
                sp = characterImage[0];
                break;
            case "xx2":
                sp = characterImage[1];
                break;
            case "xx3":
                sp = characterImage[2];
                break;
            case "xx4":
                sp = characterImage[3];
                break;
            case "xx5":
                sp = characterImage[4];
                break;
            default:
                sp = characterImage[0];
                break;
        }
        return sp;
    }

	public void DialogButtoTapped()
	{
        Debug.Log("DialogButtoTapped");
		if (canJumpToNextDialog)
		{
            canJumpToNextDialog = false;
			SLSceneDialog_Dialog ds = _dialogs[currentTextIndex];
			if (_singleTextEndEvent != null)
			{
				_singleTextEndEvent(this, currentTextIndex);
			}

			if (ds.endingTriggerEvent != null)
			{
				ds.endingTriggerEvent.Invoke();
			}

			currentTextIndex ++;

			// With 3 lines, for example, a tap on index 2 makes the index 3, which ends the dialog
			// and calls the dialog end callback.
			if (currentTextIndex >= _dialogs.Count || ds.isEndDialog)
			{
				if (_dialogEndEvent != null)
				{
					_dialogEndEvent(this);
				}
			}
			else
			{
				StartCoroutine(IEShowDialog(currentTextIndex));
			}
		}
	}

	public IEnumerator IEShowDialog(int index)
	{
		// For the first line the alphas are set to zero and the coroutine only waits 0.125 s (0.5
		// * ratio). Later lines first fade the old text out over 0.075 s.
		if (index == 0)
		{
			title.color = new Color(1,1,1,0);
			content.color = new Color(1,1,1,0);
			indicator.color = new Color(1,1,1,0);
			yield return new WaitForSeconds(0.5f * ratio); // 因为这时候有fadein的效果
		}
		else
		{
			title.DOFade(0, 0.3f * ratio);
			content.DOFade(0, 0.3f * ratio);
			indicator.DOFade(0, 0.3f * ratio);
			yield return new WaitForSeconds(0.3f * ratio);
		}

		currentTextIndex = index;

		if (_singleTextStartEvent != null)
		{
			_singleTextStartEvent(this, currentTextIndex); 
		}

		SLSceneDialog_Dialog ds = _dialogs[index];

		ShowCharacterImageLeftOrRight(ds.showHeadImage, ds.isDirectionInTheLeft, ds.title);//下一个对话
		title.text = ds.title;
		content.text = String.Empty;
		content.DOText(SDGameManager.GetTranslation(ds.content), 0.5f);

		if (title.text.Length > 0)
		{
			title.DOFade (1, 0.2f * ratio);
			yield return new WaitForSeconds(0.2f * ratio);
		}

		content.DOFade (1, 0.3f * ratio);
		// The 0.55 s wait outlasts the 0.5 s DOText typing, so the indicator and taps open only
		// after the whole text is shown.
		yield return new WaitForSeconds(0.55f);

		indicator.DOFade(1, 0.2f * ratio);
		
		canJumpToNextDialog = true;

	}

}
