/*
 * Shows asset bundle downloads in a bar: the fill follows each task's progress, and the label
 * shows the country being downloaded when a task starts or ends.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProgressBar : MonoBehaviour
{
    public Image Image;
    public Text Text;

    void Start()
    {
        AssetBundleManager.Main.OnEndDownload += OnEndDownload;
        AssetBundleManager.Main.OnStartDownload += OnStartDownload;
        AssetBundleManager.Main.OnProgressChanged += OnProgressChanged;
    }

    void OnDestroy()
    {
        AssetBundleManager.Main.OnEndDownload -= OnEndDownload;
        AssetBundleManager.Main.OnStartDownload -= OnStartDownload;
        AssetBundleManager.Main.OnProgressChanged -= OnProgressChanged;
    }

    void OnStartDownload(BundleTask task)
    {
        var userData = task.UserData as Country;
        if(userData != null)
        {
            Text.SetText(userData.LocalizedName);
        }
    }

    void OnEndDownload(BundleTask task)
    {
        var userData = task.UserData as Country;
        if(userData != null)
        {
            Text.SetText(userData.LocalizedName);
        }
    }

    void OnProgressChanged(BundleTask task)
    {
        // Unlike the start and end handlers, this ignores UserData, so progress from any task,
        // country or not, moves the bar.
        Image.fillAmount = task.Progress;
    }
}
