using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps a Text in the current language: SetText puts it on a Text given an "@key", and each
/// language change shows the key's text again.
/// </summary>
[RequireComponent(typeof(Text))]
public class LocalizedText : MonoBehaviour
{
    [HideInInspector]
    public string Key;

    [HideInInspector]
    public object[] Args;

    private void Awake()
    {
        LanguageManager.Instance.OnChangeLanguage += OnChangeLanguage;
    }

    private void OnDestroy()
    {
        if (LanguageManager.HasInstance)
        {
            LanguageManager.Instance.OnChangeLanguage -= OnChangeLanguage;
        }
    }

    private void OnChangeLanguage(LanguageManager thisLanguageManager)
    {
        GetComponent<Text>().text = Key.Localized(Args);
    }
}
