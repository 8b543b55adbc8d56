/*
 * Red-dot controller that clears the dot on each check and shows it again about one time in five.
 */
using UnityEngine;
using UnityEngine.UI;

public class RTReddotShare : RTBasicRedDotController
{
    public RTReddotShare()
    {

    }

    public override void CheckRedDot()
    {
        Debug.Log("Mira CheckRedDot:Train");
        hideRedDot();
        if (Random.Range(0, 100) < 20)
        {
            showRedDot();
        }
    }
}
