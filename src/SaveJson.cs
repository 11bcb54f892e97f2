/*
 * Reports this install to a download-count service once per device. When the PlayerPrefs flag
 * "instaled1" is already "true" it only logs; otherwise it posts the package name.
 */
using LitJson;
using System.Collections;
using UnityEngine;

public class SaveJson : MonoBehaviour
{
    private string url = "http://promo-service.example/prank_adservice/updatedownloadcount.php";
    private WWWForm wwwForm;
    private string jsonmy;

    // Use this for initialization
    private IEnumerator Start()
    {
        if (PlayerPrefs.GetString("instaled1") == "true")
        {
            Debug.Log("Already installed");
        }
        else
        {
            wwwForm = new WWWForm();
            wwwForm.AddField("packagename", "com.ss.uphillracingbikeclimb");
            WWW www = new WWW(url, wwwForm);
            yield return www;
            jsonmy = www.text;
            Debug.Log(jsonmy);
            Debug.Log("Count++");
            // Only a non-empty reply sets the flag, so after an empty one the count is posted
            // again on the next start.
            if (jsonmy != "") PlayerPrefs.SetString("instaled1", "true");
        }
    }

    // Update is called once per frame
    private void Update()
    {
    }
}
