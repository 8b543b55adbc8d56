/*
 * Loops a bouncing-ball animation forever with DOTween: the ball drops, squashes at the bottom,
 * unsquashes and rises back, each phase waiting out its tween before the next starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
public class test : MonoBehaviour
{
    public Transform ball;
    public Vector3 originPos;
    /// <summary>
    /// With TIME 0.5 and TIMETOScale 0.4, each squash phase lasts 0.1 s and one full bounce 1.0 s
    /// (2 × TIME).
    /// </summary>
    public float TIME = 0.5f;
    public float TIMETOScale = 0.4f;
    // Start is called before the first frame update
    void Start()
    {
        // Captured once, so every cycle returns to the same resting point.
        originPos = ball.localPosition;
        ballAnim();
    }

    public void ballAnim()
    {
        StartCoroutine(IEBallAnim());
    }
    public IEnumerator IEBallAnim()
    {
        while(true)
        {
            ball.DOLocalMove(originPos + new Vector3(0, -450f, 0), TIMETOScale).SetEase(Ease.InSine);
            yield return new WaitForSeconds(TIMETOScale);
            ball.DOScale(new Vector3(2f, 0.5f, 1), TIME - TIMETOScale).SetEase(Ease.InSine);
            ball.DOLocalMove(originPos + new Vector3(0, -500f, 0), TIME - TIMETOScale).SetEase(Ease.InSine);
            yield return new WaitForSeconds(TIME - TIMETOScale);
            ball.DOScale(new Vector3(1f, 1f, 1f), TIME - TIMETOScale).SetEase(Ease.OutSine); ;
            ball.DOLocalMove(originPos + new Vector3(0, -450f, 0), TIME - TIMETOScale).SetEase(Ease.OutSine);
            yield return new WaitForSeconds(TIME - TIMETOScale);
            ball.DOLocalMove(originPos, TIMETOScale).SetEase(Ease.OutSine);
            yield return new WaitForSeconds(TIMETOScale);
        }
    }
}
