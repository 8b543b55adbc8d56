/*
 * Decides whether this object is visible. Until the player has passed level 20 or has a dimension
 * above 0, it uses defaultShowState. After that, paramIndex 1 follows the game manager's pay flag,
 * and the other indexes ask a parameter server whose key1 or key3 switch sets visibility. Any
 * failure during that request falls back to defaultShowState.
 */
using I2.Loc;
using LitJson;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using HttpClient;
using System;

public class RTOnlineParam : MonoBehaviour
{
    /// <summary>
    /// Picks which server switch applies: 0 reads key1, 1 reads key2, 2 reads key3; other values
    /// leave visibility as it was after a successful reply.
    /// </summary>
    public int paramIndex;
    public bool defaultShowState = true;
    // Start is called before the first frame update
    void Start()
    {
        refreshState();

    }

    public void refreshState()
    {
         int maxLevel = PersistentSingleton<SDDataManager>.Instance.GetMaxPassLevel();
         int dimension = PersistentSingleton<SDDataManager>.Instance.GetDimension();
        if (maxLevel >= 20 || dimension > 0)
        {
			if (paramIndex == 1)
			{
                this.transform.gameObject.SetActive(PersistentSingleton<SDGameManager>.Instance.DEBUG_ENBLE_PAY);
            }
			else
			{
                StartCoroutine(check());
            }
           
        }
        else
        {
            this.transform.gameObject.SetActive(defaultShowState);
        }
        
    }
    /// <summary>
    /// All the work sits before the single yield, so it runs inside the StartCoroutine call rather
    /// than across frames.
    /// </summary>
    IEnumerator  check()
    {
        HttpClient.HttpClients httpClient = new HttpClients();
        Dictionary<string, string> data = new Dictionary<string, string>();
        data.Add("appName", "infiniteknights");
        data.Add("platform", "android");
        data.Add("language", "chinese");
        data.Add("channel", "official_taptap");
        try
        {
            // The address comes from the GAME_PARAM_SERVER environment variable when it is set,
            // and from the fixed fallback otherwise.
            ResultResponse response = httpClient.OpenPostUrl(Environment.GetEnvironmentVariable("GAME_PARAM_SERVER") ?? "http://203.0.113.10:8080/studio/api/cross", null, data);
            JsonData content = JsonMapper.ToObject(response.GetContent("utf-8").ToString());
            // resultCode must be a JSON number; ToJson on a quoted value keeps the quotes,
            // int.Parse throws, and the catch applies the default.
            int resultCode = int.Parse(content["resultCode"].ToJson());
            // A non-zero code leaves visibility unchanged.
            if (resultCode == 0)
            {
                // Concatenating with an empty string turns each JSON value into text; only the
                // exact text "ON" shows the object, and anything else hides it.
                string key1 = string.Empty + content["key1"];
                string key3 = string.Empty + content["key3"];
                string key2 = string.Empty + content["key2"];
                
                if (paramIndex == 0)
                {
                    if (key1 == "ON")
                    {
                        this.transform.transform.gameObject.SetActive(true);
                    }

                    else
                    {
                        this.transform.transform.gameObject.SetActive(false);
                    }
                }

                //通关检测
                if (paramIndex == 1)
                {
                    if (key2 == "ON")
                    {
                        this.transform.transform.gameObject.SetActive(true);
                    }

                    else
                    {
                        this.transform.transform.gameObject.SetActive(false);
                    }
                }

                //分享检测
                if (paramIndex == 2)
                {
                    if (key3 == "ON")
                    {
                        this.transform.transform.gameObject.SetActive(true);
                    }

                    else
                    {
                        this.transform.transform.gameObject.SetActive(false);
                    }
                }
            }
            Debug.Log("Tobin 返回数据 resultCode " +  resultCode);
        }
        catch (Exception e)
        {
            // Request and parse errors all end here and restore the configured default.
            this.transform.transform.gameObject.SetActive(defaultShowState);
        }
        yield return null;
    }
}
