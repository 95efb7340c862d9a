/*
 * Toggles the UI language between Russian and English and shows the flag image for the current
 * language. The starting state is read from the locale in Start. Each click flips the flag, sets
 * the new locale, and updates the image. An extension method maps each Locales value to its image
 * path.
 */
using System;
using UnityEngine.UI;
using ru.cyvomex.tanks.utils;

public class SwitchLanguageButton : ButtonBehaviour
{
    private bool _isRu = true;

    protected override void Start()
    {
        base.Start();
        // Any locale other than "ru" counts as English, so the first click always switches to
        // Russian.
        _isRu = UtilLocale.Instance.GetLocale().Equals("ru");
        UpdateImage();
    }

    public override void TaskOnClick()
    {
        AudioFxSound.Instance.Play("menu_click");
        _isRu = !_isRu;
        // The flag is flipped before use, so it now names the target language; when it is false
        // the locale becomes "en".
        SetLanguage(!_isRu ? "en" : "ru");
    }

    private void SetLanguage(string locale)
    {
        UtilLocale.Instance.SetLocale(locale);
        UpdateImage();
    }

    private void UpdateImage()
    {
        // Reads the Image on this object each time it runs; the sprite shown follows _isRu, not
        // the locale read back.
        GetComponent<Image>().SetSprite(!_isRu ? Locales.En.GetSprite() : Locales.Ru.GetSprite(), true);
    }
}

internal static class SwitchLanguageButtonLocalesExtensions
{
    /// <summary>
    /// Only En and Ru have images; any other Locales value throws ArgumentOutOfRangeException.
    /// </summary>
    internal static string GetSprite(this Locales target)
    {
        switch (target)
        {
            case Locales.En:
                return Documents.ImagesUrl("Settings/setting_language_en");
            case Locales.Ru:
                return Documents.ImagesUrl("Settings/setting_language_ru");
            default:
                throw new ArgumentOutOfRangeException("target", target, null);
        }
    }
}
