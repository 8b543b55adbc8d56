/*
 * Drives a full-screen modal made of a dimming background CanvasGroup and a window that fade, and
 * optionally slide, in and out with DOTween. Start must run before Show or Hide, because it caches
 * the window's CanvasGroup, RectTransform and the background Image. Show and Hide share isShow
 * and, when showWithPause is set, Time.timeScale. Update routes Escape to Cancel and Tab to
 * cycling focus through inputList.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


public class FullScreenDialogBase : MonoBehaviour {

    public CanvasGroup background;
    public Transform window;

    CanvasGroup m_WindowCG;
    RectTransform m_WindowRect;

    /// <summary>
    /// Start copies these defaults into fadeTime, animateTime and offset, so values set before
    /// Start are overwritten.
    /// </summary>
    const float DEFAULT_TWEEN_DURATION = 0.25f;
    const float DEFAULT_OFFSET = -20;
    public float fadeTime {
        get;
        set;
    }
    public float animateTime {
        get;
        set;
    }
    public float offset {
        get;
        set;
    }

    /// <summary>
    /// When false, Escape no longer triggers Cancel.
    /// </summary>
    [SerializeField]
    protected bool m_ESCEnable = true;

    protected bool m_IsShow;
    public bool isShow {
        get {
            return m_IsShow;
        }
        set {
            m_IsShow = value;
        }
    }
    [Obsolete]
    public bool isAnimating {
        get;
        set;
    }

    /// <summary>
    /// When true, Show sets Time.timeScale to 0 and Hide sets it back to 1.
    /// </summary>
    public bool showWithPause = false;

    public bool useAnimation = true;
    public bool useOffsetAnimation = true;

    Image m_BGImage;

    /// <summary>
    /// Both parts start hidden. The window gets a CanvasGroup if it has none, so fades and raycast
    /// blocking work on any window.
    /// </summary>
    protected virtual void Start() {
        animateTime = fadeTime = DEFAULT_TWEEN_DURATION;
        offset = DEFAULT_OFFSET;

        background.gameObject.SetActive(false);
        m_WindowCG = window.GetComponent<CanvasGroup>();
        if (m_WindowCG == null) {
            m_WindowCG = window.gameObject.AddComponent<CanvasGroup>();
        }
        m_WindowRect = window.GetComponent<RectTransform>();
        m_WindowCG.gameObject.SetActive(false);
        m_WindowCG.blocksRaycasts = false;
        m_BGImage = background.GetComponent<Image>();
    }

    public virtual void Show() {
        Show(0);
    }

    /// <summary>
    /// Every tween uses SetUpdate(true), so it still runs when showWithPause has set timeScale to
    /// 0. The delay applies to both fades but not to the slide.
    /// </summary>
    public virtual void Show(float delay) {
        if (showWithPause) {
            Time.timeScale = 0;
        }

        m_BGImage.enabled = true;
        background.gameObject.SetActive(true);
        background.alpha = 0;
        m_WindowCG.alpha = 0;

        background.DOKill();
        background.DOFade(1, fadeTime).SetUpdate(true).SetDelay(delay);
        m_WindowCG.gameObject.SetActive(true);

        isShow = true;

        if (useAnimation) {
            m_WindowCG.DOKill();
            if (useOffsetAnimation) {
                // The window jumps to x = offset (-20 by default) and slides back to 0.
                m_WindowRect.anchoredPosition = new Vector2(offset, 0);
                m_WindowRect.DOAnchorPosX(0, animateTime).SetUpdate(true);
            }
            // Clicks reach the window only after its fade-in ends, so nothing can be pressed
            // mid-animation.
            m_WindowCG.DOFade(1, animateTime).SetUpdate(true).OnComplete(() => {
                m_WindowCG.blocksRaycasts = true;
            }).SetDelay(delay);
        } else {
            m_WindowCG.alpha = 1;
            m_WindowCG.blocksRaycasts = true;
        }
    }

    /// <summary>
    /// Guards on isShow. In the animated path isShow stays true until the fade-out finishes, so a
    /// second call during that fade starts another Hide.
    /// </summary>
    public virtual void Hide() {
        if (isShow) {
            Hide(null);
        }
    }

    /// <summary>
    /// The callback runs only once the window is fully hidden, after timeScale is restored.
    /// Raycasts are cut off first so the fading window ignores input.
    /// </summary>
    public virtual void Hide(Action action) {
        background.alpha = 1;

        m_WindowCG.blocksRaycasts = false;

        background.DOFade(0, fadeTime).SetUpdate(true).OnComplete(() => {
            background.gameObject.SetActive(false);
        });
        if (useAnimation) {
            m_WindowCG.DOKill();
            if (useOffsetAnimation) {
                m_WindowRect.DOAnchorPosX(offset, animateTime).SetUpdate(true);
            }
            m_WindowCG.DOFade(0, animateTime).SetUpdate(true).OnComplete(() => {
                m_WindowCG.gameObject.SetActive(false);
                isShow = false;
                if (showWithPause) {
                    Time.timeScale = 1;
                }
                if (action != null) {
                    action();
                }
            });
        } else {
            if (showWithPause) {
                Time.timeScale = 1;
            }
            m_WindowCG.gameObject.SetActive(false);
            m_WindowCG.alpha = 0;
            isShow = false;
            if (action != null) {
                action();
            }
        }
    }

    /// <summary>
    /// Escape cancels only while shown and enabled. Tab cycles input focus while shown.
    /// </summary>
    protected virtual void Update() {
        if (Input.GetKeyDown(KeyCode.Escape) && m_ESCEnable) {
            if (isShow) {
                Cancel();
            }
        }

        if (isShow && Input.GetKeyDown(KeyCode.Tab)) {
            ChangeActiveInput();
        }
    }

    /// <summary>
    /// Moves focus to the input after the focused one, wrapping at the end. With 3 inputs and index
    /// 2 focused, nextIndex is 3 % 3 = 0.
    /// </summary>
    protected virtual void ChangeActiveInput() {
        if (inputList.Count <= 0) {
            return;
        }
        int nextIndex = -1;
        for (int i = 0; i < inputList.Count; i++) {
            if (inputList[i].isFocused) {
                nextIndex = i + 1;
                break;
            }
        }
        // If nothing is focused, nextIndex is -1, and C# % keeps the sign (-1 % 3 = -1), so the
        // check below sends focus to the first input.
        nextIndex %= inputList.Count;
        if (nextIndex < 0) {
            nextIndex = 0;
        }
        EventSystem.current.SetSelectedGameObject(inputList[nextIndex].gameObject);
    }

    public List<InputField> inputList = new List<InputField>();

    /// <summary>
    /// Confirm and Cancel both just hide. Subclasses override them to add their own actions.
    /// </summary>
    public virtual void Confirm() {
        Hide();
    }
    public virtual void Cancel() {
        Hide();
    }
}
