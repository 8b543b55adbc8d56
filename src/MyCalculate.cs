/*
 * Logs a table of multiples for a set of values at start: each cal call logs x times ten fixed
 * multipliers, boss or normal. For example, cal(2, true) logs "Boss2:" and then
 * "2,5,10,14,20,26,30,40,50,66". Start only uses the boss branch.
 */
using SmartLocalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MyCalculate : MonoBehaviour
{
  void Start()
  {
    cal(1, true);
    cal(2, true);
    cal(3, true);
    cal(4, true);
    cal(5, true);
    cal(7, true);
    cal(8, true);
    cal(10, true);

  }

  public void cal(int x, bool isBoss = true)
  {
    if (isBoss == false)
    {
      Debug.Log(x + "," + 1.5f * x + "," + 2f * x + "," + 3 * x + "," + 4f * x + "," + 5 * x + "," + 6.5f * x + "," + 7f * x + "," + 8.5f * x + "," + 10 * x);
    }
    else
    {
      Debug.Log("Boss" + x + ":");
      Debug.Log(x + "," + 2.5f * x + "," + 5f * x + "," + 7 * x + "," + 10f * x + "," + 13 * x + "," + 15f * x + "," + 20f * x + "," + 25f * x + "," + 33 * x); ;
    }
    Debug.Log("===================");
  }

}
