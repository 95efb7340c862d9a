using UnityEngine;
using SmartLocalization;
using UnityEngine.UI;

namespace ru.cyvomex.tanks.utils
{
  /// <summary>
  /// Замена спирайтов в завизимости от выбранного языка
  /// </summary>
  public class LocalizedSprite: MonoBehaviour
  {
    /// <summary>
    /// ruSprite is shown when the loaded language is "ru", and enSprite for any other language.
    /// </summary>
    public Sprite enSprite;
    public Sprite ruSprite;
    Image imageObject;

    void Start()
    {
      // Подписываем обработчик для смены изображения при смене языка     
      string gameLocale = UtilLocale.Instance.GetLocale ();
      // An Image on the same GameObject is required, because OnChangeLanguage writes its sprite.
      imageObject = GetComponent<Image>();
      LanguageManager languageManager = LanguageManager.Instance;
      languageManager.OnChangeLanguage += OnChangeLanguage;
     
      // When the manager's default differs from the saved or system locale, that locale is applied
      // and saved again.
      if (languageManager.defaultLanguage != gameLocale) {
        UtilLocale.Instance.SetLocale (UtilLocale.Instance.GetLocale ());
      }
        
      // Called once directly so the sprite matches the current language before any change event
      // fires.
      OnChangeLanguage(languageManager);
    }

    void OnDestroy()
    {
      // HasInstance is checked so unsubscribing doesn't go through Instance when no manager
      // exists.
      if (LanguageManager.HasInstance) {
        LanguageManager.Instance.OnChangeLanguage -= OnChangeLanguage;
      }
    }

    /// <summary>
    /// Смена изоброжения при смене локали
    /// </summary>
    /// <param name="thisLanguageManager">This language manager.</param>
    private void OnChangeLanguage(LanguageManager thisLanguageManager)
    {  
      string locale = thisLanguageManager.LoadedLanguage;

      if (locale.Equals ("ru"))
      {
        imageObject.sprite = ruSprite;
      }
      else
      {        
        imageObject.sprite = enSprite;
      }
    }
  }
}
