/*
 * First splash screen. It fades in, holds for duration seconds, fades out and then deactivates
 * itself.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SplashStartAnimation : MonoBehaviour {
    public const float FADE_DURATION = 0.5f;
    private CanvasGroup m_CanvasGroup;

    public GameObject nextSplash;
    public bool isZalrelixVersion = false;
    public float duration = 3;

    public string nextSceneName = "HomeScene";
    AsyncOperation m_AsyncOperation;

    void Awake() {
        m_CanvasGroup = GetComponent<CanvasGroup>();
        m_CanvasGroup.alpha = 0;
    }

    /// <summary>
    /// nextSplash is hidden up front so it can be shown only after this splash ends.
    /// </summary>
    void Start() {
        if (isZalrelixVersion) {
            m_AsyncOperation = SceneManager.LoadSceneAsync(nextSceneName);
            m_AsyncOperation.allowSceneActivation = false;
        } else {
            nextSplash.SetActive(false);
        }
        DOTween.To(() => m_CanvasGroup.alpha, x => m_CanvasGroup.alpha = x, 1, FADE_DURATION).SetTarget(m_CanvasGroup).OnComplete(OnComplete);
    }

    void OnComplete() {
        m_CanvasGroup.DOKill();
        // The delay is the hold time at full alpha. With the defaults, the screen is fully visible
        // for 3 seconds, about 4 seconds in all.
        DOTween.To(() => m_CanvasGroup.alpha, x => m_CanvasGroup.alpha = x, 0, FADE_DURATION).SetDelay(duration).SetTarget(m_CanvasGroup).OnComplete(() => {
            if (isZalrelixVersion) {
                m_AsyncOperation.allowSceneActivation = true;
            } else {
                nextSplash.SetActive(true);
            }
            // Deactivating stops Update, so key presses are no longer handled here once the
            // hand-off is done.
            gameObject.SetActive(false);
        });
    }

    IEnumerator ActiveNextScene() {
        if (m_AsyncOperation.progress >= 0.9f) {
            m_AsyncOperation.allowSceneActivation = true;
            yield break;
        }
        yield return new WaitUntil(() => m_AsyncOperation.progress >= 0.9f);
        m_AsyncOperation.allowSceneActivation = true;
    }

    /// <summary>
    /// Any key skips the hold and fades out at once, with the same hand-off as the normal path.
    /// </summary>
    void Update() {
        if (Input.anyKeyDown) {
            m_CanvasGroup.DOKill();
            DOTween.To(() => m_CanvasGroup.alpha, x => m_CanvasGroup.alpha = x, 0, FADE_DURATION).SetTarget(m_CanvasGroup).OnComplete(() => {
                if (isZalrelixVersion) {
                    m_AsyncOperation.allowSceneActivation = true;
                } else {
                    nextSplash.SetActive(true);
                }
                gameObject.SetActive(false);
            });
        }
    }
}
