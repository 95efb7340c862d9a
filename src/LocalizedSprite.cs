/*
 * Shows one of two sprites on this object's Image according to the loaded language, and swaps it
 * again whenever the language changes.
 */
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;
using ru.cyvomex.tanks.utils;

public class LocalizedSprite : MonoBehaviour
{
	public Sprite EnSprite;
	public Sprite RuSprite;

	Image _imageObject;

	private void Start()
	{
		string currentLocale = UtilLocale.Instance.GetLocale();
		_imageObject = GetComponent<Image>();
		LanguageManager languageManager = LanguageManager.Instance;
		// Removed again in OnDestroy while a language manager still exists.
		languageManager.OnChangeLanguage += OnChangeLanguage;
		if (languageManager.defaultLanguage != currentLocale)
		{
			UtilLocale.Instance.SetLocale(UtilLocale.Instance.GetLocale());
		}
		OnChangeLanguage(languageManager);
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
		string currentLocale = thisLanguageManager.LoadedLanguage;
		// Only the exact "ru" language picks RuSprite; any other value, such as "en", falls back
		// to EnSprite.
		_imageObject.sprite = currentLocale.Equals("ru") ? RuSprite : EnSprite;
	}
}
