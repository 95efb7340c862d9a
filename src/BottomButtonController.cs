using ru.cyvomex.tanks.audio;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Plays the click sound and sets the localized OK caption on its single button.
/// </summary>
public class BottomButtonController : MonoBehaviour
{

    /// <summary>
    /// Нажали нижнюю кнопку
    /// </summary>
    public void ClickEvent()
    {
        AudioFxSound.Instance.Play("menu_click");
    }

    // Use this for initialization
    void Start()
    {
        // Throws if the prefab has no "Button/Text" child.
        Text text = transform.FindChild("Button/Text").GetComponent<Text>();
        text.text = SmartLocalization.LanguageManager.Instance.GetTextValue("core.buttons.ok");
    }


    // Update is called once per frame
    void Update()
    {

    }


}
