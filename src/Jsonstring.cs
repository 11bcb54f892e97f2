/*
 * Fetches a list of promoted apps from a web service and fills a grid of tiles under the first
 * child of mainContainer, adding tiles when the list is longer than the grid. Each tile gets a
 * name, a size based on the screen, an icon downloaded one at a time and a click handler that
 * opens the app's Play Store page, found by index in packageNames. Start runs as a coroutine, so
 * tiles fill in over several frames. The same component also sets up OneSignal push notifications,
 * nudges the container up or down on mouse presses, and handles the privacy, exit-panel and scene
 * buttons.
 */
using GoogleMobileAds.Api;
using LitJson;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Jsonstring : MonoBehaviour
{
    /// <summary>
    /// Parsed response; its "data" array holds one object per tile, with app_name, app_icon and
    /// package_name.
    /// </summary>
    private JsonData items;
    private TextAsset txt;
    private string[] packageNames;
    private string[] appNames;
    private string url = "http://promo-service.example/prank_adservice/getalladsnew.php";
    private WWWForm wwwForm;
    private string jsonmy;
    public GameObject mainContainer;
    private Button[] btns;
    public GameObject exitpanel;
    private InterstitialAd interstitial;

    static OneSignal.NotificationOpened bu;

    private IEnumerator Start()
    {
        // Registers the notification-opened callback before init ends, and shows notifications
        // that arrive while the app is open as normal system notifications.
        OneSignal.StartInit("YOUR_ONESIGNAL_APP_ID").HandleNotificationOpened(HandleNotificationOpened).EndInit();
        OneSignal.inFocusDisplayType = OneSignal.OSInFocusDisplayOption.Notification;
        StartApp.StartAppWrapper.init();

        wwwForm = new WWWForm();
        wwwForm.AddField("packagename", "com.ss.uphillracingbikeclimb");
        WWW www = new WWW(url, wwwForm);
        // Suspends the coroutine until the POST response has arrived.
        yield return www;
        jsonmy = www.text;

        // An empty reply leaves the grid as built in the scene, with no handlers added.
        if (jsonmy != "")
        {
            items = JsonMapper.ToObject(jsonmy);

            packageNames = new string[items["data"].Count];
            appNames = new string[items["data"].Count];
            btns = new Button[items["data"].Count];

            for (int i = 0; i < items["data"].Count; i++)
            {
                // When there are more entries than tiles, the previous tile is cloned, so the grid
                // must hold at least one tile at index 0.
                if (mainContainer.transform.GetChild(0).transform.childCount <= i)
                {
                    GameObject hotspot = Instantiate(mainContainer.transform.GetChild(0).transform.GetChild(i - 1).gameObject);
                    hotspot.name = "" + i;
                    hotspot.transform.SetParent(mainContainer.transform.GetChild(0).transform);

                    // Clones step along five columns at x = -460, -230, 0, 230, 460, then wrap to
                    // -460 one row lower; for example, a previous tile at (460, 100) gives a new
                    // one at (-460, -200).
                    if (mainContainer.transform.GetChild(0).transform.GetChild(i - 1).GetComponent<RectTransform>().anchoredPosition.x == -460)
                    {
                        hotspot.GetComponent<RectTransform>().anchoredPosition = new Vector3(-230 , mainContainer.transform.GetChild(0).transform.GetChild(i - 1).GetComponent<RectTransform>().localPosition.y, 0);
                    }
                    else if (mainContainer.transform.GetChild(0).transform.GetChild(i - 1).GetComponent<RectTransform>().anchoredPosition.x == -230)
                    {
                        hotspot.GetComponent<RectTransform>().anchoredPosition = new Vector3(0 , mainContainer.transform.GetChild(0).transform.GetChild(i - 1).GetComponent<RectTransform>().localPosition.y, 0);
                    }
                    else if (mainContainer.transform.GetChild(0).transform.GetChild(i - 1).GetComponent<RectTransform>().anchoredPosition.x == 0)
                    {
                        hotspot.GetComponent<RectTransform>().anchoredPosition = new Vector3(230 , mainContainer.transform.GetChild(0).transform.GetChild(i - 1).GetComponent<RectTransform>().localPosition.y, 0);
                    }
                    else if (mainContainer.transform.GetChild(0).transform.GetChild(i - 1).GetComponent<RectTransform>().localPosition.x == 230)
                    {
                        hotspot.GetComponent<RectTransform>().localPosition = new Vector3(460, mainContainer.transform.GetChild(0).transform.GetChild(i - 1).GetComponent<RectTransform>().localPosition.y, 0);
                    }
                    else if (mainContainer.transform.GetChild(0).transform.GetChild(i - 1).GetComponent<RectTransform>().localPosition.x == 460)
                    {
                        hotspot.GetComponent<RectTransform>().localPosition = new Vector3(-460, mainContainer.transform.GetChild(0).transform.GetChild(i - 1).GetComponent<RectTransform>().localPosition.y - 300, 0);
                    }
                }

                mainContainer.transform.GetChild(0).transform.GetChild(i).transform.GetChild(1).GetComponent<Text>().text = items["data"][i]["app_name"].ToString();
                string imgUrl = items["data"][i]["app_icon"].ToString();
                mainContainer.transform.GetChild(0).transform.GetChild(i).gameObject.GetComponent<Button>().enabled = true;
                // On a 1920x1080 screen each tile becomes about 286.6 by 432 units.
                mainContainer.transform.GetChild(0).transform.GetChild(i).GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width / 6.7f, Screen.height / 2.5f);
                // A for-loop variable is shared by all iterations, so the lambda captures this
                // per-iteration copy to keep each button's own index.
                int j = i;
                mainContainer.transform.GetChild(0).transform.GetChild(i).gameObject.GetComponent<Button>().onClick.AddListener(() => ButtonClick(j));
                packageNames[i] = items["data"][i]["package_name"].ToString();
                appNames[i] = items["data"][i]["app_name"].ToString();
                // Icons load one after another, and later tiles get their text and handlers only
                // after earlier icons finish.
                WWW LdImage = new WWW(imgUrl);
                yield return LdImage;
                // On an empty download the tile keeps its existing sprite.
                if (string.IsNullOrEmpty(LdImage.text))
                {
                    Debug.Log("Poor Connection");
                }
                else
                {
                    // The 1x1 texture is resized by LoadImageIntoTexture to the downloaded image's
                    // size.
                    Texture2D texture = new Texture2D(1, 1);
                    LdImage.LoadImageIntoTexture(texture);
                    mainContainer.transform.GetChild(0).transform.GetChild(i).transform.GetChild(2).GetComponent<Image>().sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.one / 2);
                }
            }
        }
    }
    private static void HandleNotificationOpened(OSNotificationOpenedResult result)
    {

    }
    private IEnumerator waitCo()
    {
        yield return new WaitForSeconds(3);


    }
    /// <summary>
    /// b is the tile index captured at setup, so packageNames must already hold an entry for it.
    /// </summary>
    private void ButtonClick(int b)
    {
        GetComponent<AudioSource>().Play();
        string action = "https://play.google.com/store/apps/details?id=" + packageNames[b];
        Debug.Log(action);
        Application.OpenURL(action);
    }


    // Update is called once per frame
    private void Update()
    {
        // GetMouseButtonDown is true only on the press frame, so each middle click moves the
        // container at most 10 * deltaTime toward y = 657, about 0.17 units at 60 fps.
        if (Input.GetMouseButtonDown(2))
        {
            mainContainer.transform.position = Vector2.MoveTowards(mainContainer.transform.position, new Vector3(mainContainer.transform.position.x, 657, 0), 10f * Time.deltaTime);
        }
        if (Input.GetMouseButtonDown(0))
        {
            // A left click makes the same small step back toward y = 0.
            mainContainer.transform.position = Vector2.MoveTowards(mainContainer.transform.position, new Vector3(mainContainer.transform.position.x, 0, 0), 10f * Time.deltaTime);
        }
    }

    //Exit Panel
    public void BtnClick() //privacy policy
   {
        GetComponent<AudioSource>().Play();
        string action = "http://studio-blog.example/2018/02/privacy-policy.html";
        Debug.Log(action);
        Application.OpenURL(action);

    }
    public void Btnclk()
    {
        // Leaves this scene for MainMenu1, while Exitbtn goes to MainMenu.
        SceneManager.LoadScene("MainMenu1");
    }
    public void NoBtn()
    {
        // Hides the exit panel without leaving the scene.
        exitpanel.SetActive(false);
    }
    public void YesBtn()
    {
        Application.Quit();
    }
    public void Exitbtn()
    {
        SceneManager.LoadScene("MainMenu");
    }
}
