/*
 * Shows progress by setting the fill amount of a UI image, and sets the text of a label.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProgressCtrl : MonoBehaviour, IProgressCtrl {

	[SerializeField] private Image  _fill;
	[SerializeField] private Text   _text;

	public  void SetProgress(float val) {

		_fill.fillAmount = val;
	}

	public void SetText(string text) {
		
		_text.text = text;
	}
}
