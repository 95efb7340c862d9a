/*
 * A letter button that plays the menu click sound and passes its CharCode to OnPointerClick, a
 * no-op until set.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class CharCell : ButtonBehaviour {
    public Text Label;

    [HideInInspector]
    public char CharCode;

    [HideInInspector]
    public Action<char> OnPointerClick = c => { };

    public override void TaskOnClick() {
        AudioFxSound.Instance.Play("menu_click");
        OnPointerClick(CharCode);
    }
}
