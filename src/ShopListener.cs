/*
 * Receives purchase results by product id. PaySuccess compares the id with the SDConstants
 * products in order and hands the first match to the purchase or double-coin panel. An id that
 * matches nothing is only logged, and PayFail only logs.
 */
using UnityEngine;
public class ShopListener : MonoBehaviour
{
    public RTPurchasePanel purchasePanel;
    public RTDoubleCoinPanel doubleCoinPanel;
    //处理待处理交易回调
	public void PaySuccess (string id)
	{
        Debug.Log("Mira Complete Transaction:" + id);
        if (id == SDConstants.product_1)//价值6元的钟石
        {
            purchasePanel.buyGem50Success();
        }
        else if (id == SDConstants.product_2)//价值30元的钟石
        {
            purchasePanel.buyGem300Success();
        }
        else if (id == SDConstants.product_3)//价值68元的钟石
        {
            purchasePanel.buyGem800Success();
        }
        else if (id == SDConstants.product_4)//新手礼包
        {
            purchasePanel.purchaseNoviceGiftSuccess();
        }
        else if (id == SDConstants.product_7)//vip
        {
            purchasePanel.purchaseVipSuccess();
        }
        else if (id == SDConstants.product_4 || id == SDConstants.product_5 || id == SDConstants.product_6)
        {
            purchasePanel.purchaseNoviceGiftSuccess();
        }
        else if (id == SDConstants.product_8 || id == SDConstants.product_9)
        {
        }
        else if (id == SDConstants.product_10)
        {
            // Without a linked double-coin panel the purchase still takes effect. The popup and
            // PlayerPrefs writes repeat buyDoubleCoinSuccess, so RTDoubleCoinPanel finds the new
            // start time at its next setup. The keys and the time format must stay identical in
            // both places.
            if(doubleCoinPanel != null)
            {
                doubleCoinPanel.buyDoubleCoinSuccess();                
            }
            else
            {
                
                Debug.Log("Mira purchasePanel is null");
                string content = string.Format(SDGameManager.T("PurchaseSuccess"), 20);
                SLPopoutController.CreatePopoutMessage(content, 901, null);

                string currentTime = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime().ToString("yyyyMMddHHmmss");
                PlayerPrefs.SetString("doubleCoinStartTime", currentTime);
                PlayerPrefs.SetInt("doubleCoinState", 1);
            }
        }
		
    }

    public void PayFail (string id)
	{
        Debug.Log("Mira PayFail :" + id);
    }
}
