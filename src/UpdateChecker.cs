/*
 * Downloads the asset bundles listed for each nation in the bundled Data/data JSON, one after
 * another, and shows each nation's name and download progress on an optional progress bar.
 * UpdateGameData drives the sequence. For each URL, downloadAssetBundle first waits for a network
 * check when that bundle version is not cached, then starts AssetBundleManager on the URL and
 * polls until all downloads complete. CheckInternet runs as a separate coroutine and reports back
 * through the shared isConnectionOn field.
 */
using System;
using System.Collections;
using System.IO;
using AssetBundles;
using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;

public class UpdateChecker : MonoBehaviour
{
    [SerializeField]
    private ProgressCtrl progressBar;

    /// <summary>
    /// Written only by CheckInternet and read by the wait loop in downloadAssetBundle. It keeps its
    /// last value between bundles, so once a check has succeeded, later uncached bundles skip the
    /// wait.
    /// </summary>
    private bool isConnectionOn;

    private IEnumerator downloadAssetBundle(String url)
    {
        if (progressBar != null)
        {
            var languageManager = LanguageManager.Instance;
            if (url.Contains("nation_2"))
            {
                progressBar.SetText(languageManager.GetTextValue("nation.878.name"));
            }
            else if  (url.Contains("nation_3"))
            {
                progressBar.SetText(languageManager.GetTextValue("nation.251.name"));
            }
            else if  (url.Contains("nation_1"))
            {
                progressBar.SetText(languageManager.GetTextValue("nation.130.name"));
            }
            else
            {
                progressBar.SetText(string.Empty);
            }
        }

        if (!Caching.IsVersionCached(url, AssetBundleManager.BundleVersion))
        {
            StartCoroutine(CheckInternet());

            // The check is not awaited: the loop re-reads the flag every 2 seconds and starts a
            // fresh check each time, so with no connection, checks keep running until one
            // succeeds.
            while (!isConnectionOn)
            {
                yield return new WaitForSeconds(2f);
                StartCoroutine(CheckInternet());
            }
        }

        AssetBundleLoadManifestOperation request = AssetBundleManager.Initialize(url);

        if (request != null)
        {
            StartCoroutine(request);
        }

        // Wait until we are done
        while (!AssetBundleManager.IsDownloadsComplete)
        {
            if (progressBar != null)
            {
                float progress = AssetBundleManager.GetDownloadProgress(url);
                progressBar.SetProgress(progress);
            }

            yield return null;
        }
    }

    public IEnumerator UpdateGameData()
    {
        TextAsset dataAsset = Resources.Load("Data/data", typeof(TextAsset)) as TextAsset;
        StringReader reader = new StringReader(dataAsset.text);

        string data = reader.ReadToEnd();
        JSONObject jsonObj = new JSONObject(data);

        string link = "link_androidhd";
        foreach (JSONObject nationObj in jsonObj.GetField("nations").list)
        {
            if (nationObj.HasField(link))
            {
                string url = nationObj.GetField(link).str;
                if (url != null)
                {
                    yield return StartCoroutine(downloadAssetBundle(url));
                }
            }
        }

        yield return new WaitForSeconds(0.75f);
    }

    private IEnumerator CheckInternet()
    {
        yield return new WaitForSeconds(0.75f);

        WWW www = new WWW("http://google.com");
        yield return www;
        if (www.error != null)
        {
            isConnectionOn = false;
        }
        else
        {
            isConnectionOn = true;
        }
        www.Dispose();
    }
}
