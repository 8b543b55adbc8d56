/*
 * Final splash screen. It preloads the next scene with activation held, fades in, and on any key
 * or an optional timer fades out, then lets the scene activate.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SplashEndAnimation : MonoBehaviour {
    private CanvasGroup m_CanvasGroup;
    AsyncOperation m_AsyncOperation;

    public bool autoComplete = false;
    public string nextSceneName = "HomeScene";
    public float autoCompleteDelay = 3;

    void Awake() {
        m_CanvasGroup = GetComponent<CanvasGroup>();
    }

    void Start() {
        m_CanvasGroup.alpha = 0;
        // Holding activation keeps the loaded scene from replacing the splash until the fade-out
        // ends.
        m_AsyncOperation = SceneManager.LoadSceneAsync(nextSceneName);
        m_AsyncOperation.allowSceneActivation = false;
    }

    void OnEnable() {
        DOTween.To(() => m_CanvasGroup.alpha, x => m_CanvasGroup.alpha = x, 1, 0.5f).SetTarget(m_CanvasGroup);

        // Schedules the same exit a key press triggers, after autoCompleteDelay seconds.
        if (autoComplete) {
            Invoke("OnComplete", autoCompleteDelay);
        }
    }

    void Update() {
        if (Input.anyKeyDown) {
            OnComplete();
        }
    }

    void OnComplete() {
        // Kills the fade-in so the two alpha tweens do not fight.
        m_CanvasGroup.DOKill();
        DOTween.To(() => m_CanvasGroup.alpha, x => m_CanvasGroup.alpha = x, 0, 0.5f).SetTarget(m_CanvasGroup).OnComplete(() => {
            StartCoroutine(ActiveNextScene());
        });
    }

    /// <summary>
    /// Unity's async load stops at 0.9 while activation is held. This waits for that point, then
    /// releases the scene.
    /// </summary>
    IEnumerator ActiveNextScene() {
        if (m_AsyncOperation.progress >= 0.9f) {
            m_AsyncOperation.allowSceneActivation = true;
            yield break;
        }
        yield return new WaitUntil(() => m_AsyncOperation.progress >= 0.9f);
        m_AsyncOperation.allowSceneActivation = true;
    }
}
