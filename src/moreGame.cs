/*
 * Shows three "more games" buttons. If ConstantSdk.listMoreApp has at least three entries, each
 * button's icon is downloaded by a coroutine into its Image, and clicking it opens that entry's
 * URL; otherwise the buttons keep their sprites and open fixed links.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SDK.Api;
public class moreGame : MonoBehaviour
{
    private static int countPlay;
    private bool isLoadedPlayGame;
    private static SDKControl sdkControl = null;

    public Image btn_mg1, btn_mg2, btn_mg3;

    private void Start()
    {


        // Count > 2 means three or more entries, and only the first three are used.
        if (ConstantSdk.listMoreApp != null && ConstantSdk.listMoreApp.Count > 2)
        {
            StartCoroutine(DisplayMoregame(ConstantSdk.listMoreApp[0].icon, btn_mg1));
            StartCoroutine(DisplayMoregame(ConstantSdk.listMoreApp[1].icon, btn_mg2));
            StartCoroutine(DisplayMoregame(ConstantSdk.listMoreApp[2].icon, btn_mg3));
            // The lambda reads listMoreApp when clicked, not when Start runs.
            btn_mg1.GetComponent<Button>().onClick.AddListener(() => { OnClickMoregame(ConstantSdk.listMoreApp[0].url); });
            btn_mg2.GetComponent<Button>().onClick.AddListener(() => { OnClickMoregame(ConstantSdk.listMoreApp[1].url); });
            btn_mg3.GetComponent<Button>().onClick.AddListener(() => { OnClickMoregame(ConstantSdk.listMoreApp[2].url); });
        }
        else
        {
            btn_mg1.GetComponent<Button>().onClick.AddListener(() => { OnClickMoregame("https://play.google.com/store/apps/details?id=com.example.moregame.one"); });
            btn_mg2.GetComponent<Button>().onClick.AddListener(() => { OnClickMoregame("https://play.google.com/store/apps/details?id=com.example.moregame.two"); });
            btn_mg3.GetComponent<Button>().onClick.AddListener(() => { OnClickMoregame("https://play.google.com/store/apps/details?id=com.example.moregame.three"); });

        }



    }


    IEnumerator DisplayMoregame(string url, Image img)
    {
        WWW www = new WWW(url);
        // Waits until the download finishes; on error the Image keeps its previous sprite.
        yield return www;
        if (www.error != null)
        {
            yield break;
        }
        // The sprite covers the whole texture, with its pivot at the bottom-left corner.
        img.sprite = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), Vector2.zero);
        www.Dispose();
        Debug.Log("Lay dc data anh");
    }

    public void OnClickMoregame(string url)
    {
       
        Application.OpenURL(url);
    }



}
