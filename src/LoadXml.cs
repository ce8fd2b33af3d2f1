/*
 * Fetches remote ad and link settings as XML when the component wakes and copies them into
 * PlayerPrefs, where other code can read them by key. Awake creates the document and calls
 * LoadingXml. LoadingXml first checks a saved timestamp so that fetches are throttled, then loads
 * the XML and copies each setting element under the same key. If the load fails, or an expected
 * element is absent, LoadFaild writes fixed fallback values instead.
 */
using UnityEngine;
using System;
using System.IO;
using System.Xml;

public class LoadXml : MonoBehaviour {
    private string XMLFilePath;
    private string adEnable;
    private string bannermode;
    private string bigbannermode;
    private string wallmode;
    private int actadRate;
    private int interstitialmenurate;
    private int toolpos;
    private XmlDocument doc;
    private XmlNodeList nodeListtext;
    /// <summary>
    /// Offset in minutes added to the current time before it is compared with the last fetch time.
    /// At -1, a new fetch happens only once at least a minute has passed since the last one.
    /// </summary>
    public int updateRag = -1;

    void Awake() {
        doc = new XmlDocument();
        LoadingXml();
    }

    void LoadingXml()
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        sb.Append("http://settings-host.example/escapeprison/");
        sb.Append("init_and.php");
        sb.Append("?version=");
        sb.Append("102");
        XMLFilePath = sb.ToString();
        Debug.Log("XMLFilePath------------>" + XMLFilePath);

        Debug.Log("LoadXml:" + XMLFilePath);
        // The label says fifteen minutes, but the value logged is the time one minute ago.
        Debug.Log("LoadXml:before_15min=" + DateTime.Now.AddMinutes(-1.0).ToString());

        Debug.Log("LoadXml:before_15min=" + DateTime.Now.ToString());
        Debug.Log("LoadXml:prefsdate=" + DateTime.Parse(PlayerPrefs.GetString("getSettingXmlTime", "01/01/2000 00:00:00")));
        Debug.Log("compeaaaaaaaaaa=" + DateTime.Compare(DateTime.Now.AddMinutes(updateRag), DateTime.Parse(PlayerPrefs.GetString("getSettingXmlTime", "01/01/2000 00:00:00"))));


        // Suppose the saved time is 10:00:00 and it is now 10:00:30. Adding updateRag gives
        // 9:59:30, which is earlier, so the fetch is skipped. The default year-2000 value makes
        // the first run always fetch. Parse and ToString both use the current culture, so the
        // round trip holds only while that culture stays the same.
        if (DateTime.Compare(DateTime.Now.AddMinutes(updateRag), DateTime.Parse(PlayerPrefs.GetString("getSettingXmlTime", "01/01/2000 00:00:00"))) < 0)
        {
            Debug.Log(" LoadXml:dont update");
            return;
        }
        Debug.Log("LoadXml:start update");

        // The timestamp is saved before the download. A failed fetch therefore still starts the
        // throttle window.
        PlayerPrefs.SetString("getSettingXmlTime", DateTime.Now.ToString());

        try
        {
            XmlReaderSettings readerSettings = new XmlReaderSettings();
            // A document that carries a DTD throws here and falls through to LoadFaild.
            readerSettings.DtdProcessing = DtdProcessing.Prohibit;
            // The reader loads the URI synchronously, so Awake blocks until the response arrives
            // or fails.
            using (XmlReader reader = XmlReader.Create(XMLFilePath, readerSettings))
            {
                doc.Load(reader);
            }

            // If an element is missing, index 0 returns null and the next line throws. The catch
            // then runs LoadFaild, which overwrites values this pass has already stored.
            nodeListtext = doc.SelectNodes("settings/adenable");
            Debug.Log("adEnable=" + nodeListtext[0].InnerText);
            if (nodeListtext[0].InnerText != null)
            {
                PlayerPrefs.SetString("adEnable", nodeListtext[0].InnerText);
            }

            nodeListtext = doc.SelectNodes("settings/bannermode");
            Debug.Log("bannermode=" + nodeListtext[0].InnerText);
            if (nodeListtext[0].InnerText != null)
            {
                PlayerPrefs.SetString("bannermode", nodeListtext[0].InnerText);
            }

            nodeListtext = doc.SelectNodes("settings/bigbannermode");
            Debug.Log("bigbannermode=" + nodeListtext[0].InnerText);
            if (nodeListtext[0].InnerText != null)
            {
                PlayerPrefs.SetString("bigbannermode", nodeListtext[0].InnerText);
            }

            nodeListtext = doc.SelectNodes("settings/wallmode");
            Debug.Log("wallmode=" + nodeListtext[0].InnerText);
            if (nodeListtext[0].InnerText != null)
            {
                PlayerPrefs.SetString("wallmode", nodeListtext[0].InnerText);
            }

            nodeListtext = doc.SelectNodes("settings/adcropswallurl");
            Debug.Log("adcropswallurl=" + nodeListtext[0].InnerText);
            if (nodeListtext[0].InnerText != null)
            {
                PlayerPrefs.SetString("adcropswallurl", nodeListtext[0].InnerText);
            }

            nodeListtext = doc.SelectNodes("settings/actadpackage");
            Debug.Log("actadPackage=" + nodeListtext[0].InnerText);
            PlayerPrefs.SetString("actadPackage", nodeListtext[0].InnerText);

            nodeListtext = doc.SelectNodes("settings/actadrate");
            Debug.Log("actadRate=" + nodeListtext[0].InnerText);
            // When the text isn't a number, TryParse returns false and the stored int keeps its
            // earlier value.
            if (Int32.TryParse(nodeListtext[0].InnerText, out actadRate))
            {
                PlayerPrefs.SetInt("actadRate", actadRate);
            }


            nodeListtext = doc.SelectNodes("settings/interstitialmode");
            PlayerPrefs.SetString("interstitialmode", nodeListtext[0].InnerText);
            // The default shown here appears only if the key is missing. After the SetString
            // above, this line logs the value just fetched.
            Debug.Log("interstitialmode=" + PlayerPrefs.GetString("interstitialmode", "goodad"));


            nodeListtext = doc.SelectNodes("settings/interstitialmode_menu");
            PlayerPrefs.SetString("interstitialmode_menu", nodeListtext[0].InnerText);
            Debug.Log("interstitialmode_menu=" + PlayerPrefs.GetString("interstitialmode_menu", "nend"));

            nodeListtext = doc.SelectNodes("settings/interstitialmenurate");
            Debug.Log("interstitialmenurate=" + nodeListtext[0].InnerText);
            if (Int32.TryParse(nodeListtext[0].InnerText, out interstitialmenurate))
            {
                PlayerPrefs.SetInt("interstitialmenurate", interstitialmenurate);
            }

            nodeListtext = doc.SelectNodes("settings/reviewurl");
            PlayerPrefs.SetString("reviewurl", nodeListtext[0].InnerText);
            Debug.Log("reviewurl=" + PlayerPrefs.GetString("reviewurl", "reviewurl->Err"));

            nodeListtext = doc.SelectNodes("settings/lineurl");
            PlayerPrefs.SetString("lineurl", nodeListtext[0].InnerText);
            Debug.Log("lineurl=" + PlayerPrefs.GetString("lineurl", "lineurl->Err"));


            nodeListtext = doc.SelectNodes("settings/toolpos");
            Debug.Log("toolpos=" + nodeListtext[0].InnerText);
            if (Int32.TryParse(nodeListtext[0].InnerText, out toolpos))
            {
                PlayerPrefs.SetInt("toolpos", toolpos);
            }
        }
        catch (IOException)
        {
            LoadFaild();
        }
        catch (Exception)
        {
            LoadFaild();
        }
    }

    /// <summary>
    /// Writes fixed fallback values for the ad settings. It also sets several keys that the XML
    /// path never touches, such as the interval, delay and banner position.
    /// </summary>
    void LoadFaild()
    {
        Debug.LogError("LoadXML Error");
        PlayerPrefs.SetInt("actadRate", 0);
        PlayerPrefs.SetString("adEnable", "adon");
        PlayerPrefs.SetString("bannermode", "nend");
        PlayerPrefs.SetString("wallmode", "adcrops");
        PlayerPrefs.SetString("bigbannermode", "nend");
        PlayerPrefs.SetString("actadPackage", "com.app.supp.aaaaaaa");
        PlayerPrefs.SetString("IconadMode", "nend");
        PlayerPrefs.SetInt("interinterval", 5);
        PlayerPrefs.SetString("interstitialmode", "imobile");

        string myReviewUrl = String.Empty;

        myReviewUrl = "https://play.google.com/store/apps/developer?id=ExampleDeveloper";


        // An existing review URL, for example one from an earlier successful fetch, is kept. The
        // built-in address is written only when none exists.
        if (!PlayerPrefs.HasKey("reviewurl")) PlayerPrefs.SetString("reviewurl", myReviewUrl);
        PlayerPrefs.SetFloat("close_delay_time", 1.2f);
        PlayerPrefs.SetInt("tweetcoin", 0);
        PlayerPrefs.SetString("BannerPos", "footer");
        PlayerPrefs.SetInt("actadratemenu", 5);


    }

}
