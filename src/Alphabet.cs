/*
 * Builds a scrolling list of letter buttons. Init clears the ScrollRect content and creates one
 * CharCell per character from GetAbc for the current locale, enabling each cell by VerifyChar, and
 * clicks are forwarded to OnSelectedChar. SetLocale and SetVerifyChar must run before Init, since
 * both are read only while the cells are built.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

[RequireComponent(typeof(ScrollRect))]
public class Alphabet : MonoBehaviour {
    public CharCell ReusableCell;

    /// <summary>
    /// Обработчик выбранного символа
    /// </summary>
    [HideInInspector]
    public event Action<char> OnSelectedChar = c => { };

    [HideInInspector]
    public HandlerVerifyChar VerifyChar = c => true;

    /// <summary>
    /// Default locale; only the exact value "ru" adds the Cyrillic letters.
    /// </summary>
    private string _locale = "ru";

    private readonly char[] _ruAbc = {
        'А', 'Б', 'В', 'Г', 'Д', 'Е', 'Ж', 'З', 'И', 'К', 'Л', 'М', 'Н', 'О', 'П', 'Р', 'С', 'Т', 'У', 'Ф', 'Х', 'Ц', 'Ч',
        'Ш', 'Щ', 'Э', 'Ю', 'Я'
    };

    private readonly char[] _enAbc = {
        'A', 'B', 'C', 'D', 'E', 'F', 'G', 'H', 'I', 'J', 'K', 'L', 'M', 'N', 'O', 'P', 'Q', 'R', 'S', 'T', 'U', 'V', 'W', 'X', 'Y', 'Z'
    };

    public void Init() {
        var abc = GetAbc(_locale);
        var content = GetComponent<ScrollRect>().content;
        content.RemoveAllChild();

        foreach (var item in abc) {
            var cell = Instantiate(ReusableCell);
            cell.name = item.ToString();
            cell.CharCode = item;
            // Interactable is fixed at build time; a later change to VerifyChar has no effect
            // until Init runs again.
            cell.Interactable = VerifyChar(item);
            cell.OnPointerClick = HandlerSelectedChar;
            cell.Label.text = item.ToString();
            cell.transform.SetParent(content, false);
        }
    }

    /// <param name="locale">ru | en</param>
    public Alphabet SetLocale(string locale) {
        _locale = locale;
        return this;
    }

    public Alphabet SetVerifyChar(HandlerVerifyChar handler) {
        VerifyChar = handler;
        return this;
    }

    /// <summary>
    /// Обработчик выбранного символа.
    /// </summary>
    public Alphabet SetSelectedAction(Action<char> action) {
        // Handlers are added, not replaced, so calling this twice fires both.
        OnSelectedChar += action;
        return this;
    }

    private void HandlerSelectedChar(char ch) {
        OnSelectedChar(ch);
    }

    /// <summary>
    /// Always starts with '#', adds the 28 Cyrillic letters only for "ru", then the 26 Latin ones:
    /// "ru" gives 55 characters, any other locale 27.
    /// </summary>
    public List<char> GetAbc(string locale) {
        var res = new List<char>() {'#'};
        if (locale.Equals("ru")) {
            res.AddRange(_ruAbc);
        }

        res.AddRange(_enAbc);

        return res;
    }
}
