using UnityEngine;
using SmartLocalization;

namespace ru.cyvomex.tanks.utils
{
  /// <summary>
  ///  Реализация паттерна Одиночка
  /// </summary>
  public class UtilLocale
  {
    /// <summary>
    ///  Цонсанты трекинга для плеер префс
    /// </summary>
    private static string PLAYER_PREFS_KEY_LOCALE = "PLAYER_PREFS_KEY_LOCALE";

    /// <summary>
    /// Only these locales are accepted from saved preferences.
    /// </summary>
    private static string[] accessLocale = { "en", "ru" };
    /// <summary>
    ///  Экземпляр класса
    /// </summary>
    public static readonly UtilLocale Instance = new UtilLocale();

    /// <summary>
    /// Конструктор 
    /// </summary>
    private UtilLocale()
    {
      // The constructor applies the resolved locale and saves it, so later calls to GetLocale
      // return the stored value.
      string locale = GetLocale();
      LanguageManager defaultLanguageManager = LanguageManager.Instance;
      defaultLanguageManager.OnChangeLanguage += OnChangeLanguage;
      SetLocale(locale);
    }

    /// <summary>
    /// Изменение локали программно
    /// </summary>
    /// <param name="locale">Locale.</param>
    public void SetLocale(string locale)
    {
      LanguageManager defaultLanguageManager = LanguageManager.Instance;
      // locale is not checked against accessLocale here.
      defaultLanguageManager.ChangeLanguage(locale);
      // defaultLanguage is kept equal to the active locale. LocalizedSprite compares against it to
      // decide whether to reapply the locale.
      defaultLanguageManager.defaultLanguage = locale;

      PlayerPrefs.SetString(PLAYER_PREFS_KEY_LOCALE, locale);
      PlayerPrefs.Save();
    }
    /// <summary>
    /// Уточнение текущей локали игрока
    /// </summary>
    /// <returns>The locale.</returns>
    public string GetLocale()
    {
      string locale = string.Empty;
      string savedLocale = PlayerPrefs.GetString(PLAYER_PREFS_KEY_LOCALE, string.Empty);
      // A saved value is used only if it is "en" or "ru". Otherwise a Russian system language
      // gives "ru" and every other language gives "en".
      if (!string.IsNullOrEmpty(savedLocale) && isAccessLocale (savedLocale))
      {
        locale = savedLocale;
      }      
      else 
      {
    	  SystemLanguage systemLanguage = Application.systemLanguage;      
    	  if (systemLanguage == SystemLanguage.Russian)
    	  {
    	    locale = "ru";
    	  }
    	  else
    	  {
    	    locale = "en";
    	  }
    	}
      return locale;
    }

    /// <summary>
    /// Проверка наличия указанной локали
    /// </summary>
    /// <returns><c>true</c>, if access locale was ised, <c>false</c> otherwise.</returns>
    /// <param name="locale">Locale.</param>
    public bool isAccessLocale(string locale)
    {
      foreach(string s in accessLocale)
      {
        if(s.Equals(locale))
        {
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Touching Instance runs the constructor, which applies the locale. The returned value is
    /// discarded.
    /// </summary>
    public static void Init()
    {
      Instance.GetLocale ();
    }

    public static bool IsSystemLanguageEn()
    {
      return Application.systemLanguage == SystemLanguage.English;
    }

    private void OnChangeLanguage(LanguageManager thisLanguageManager)
    {
    }
  }
}
