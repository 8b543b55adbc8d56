/*
 * Start passes the object's own transform to SlideInWindow, whose body is empty, like
 * SlideOutWindow's.
 */
using SmartLocalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

public class PPCode : MonoBehaviour
{
  private void Start()
  {
    SlideInWindow(this.transform);
  }

  // Update is called once per frame
  private void Update()
  {
  }

  public  void SlideInWindow(Transform t)
  {
  }

  public void  SlideOutWindow(Transform t)
  {
  }
}
