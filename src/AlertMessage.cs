/*
 * Sets an alert's title and message texts; both setters return this for chaining.
 */
using UnityEngine;
using UnityEngine.UI;

public class AlertMessage : MonoBehaviour {
    public Text Title;
    public Text Message;

    public AlertMessage SetTitle(string title) {
        Title.SetText(title);
        return this;
    }

    public AlertMessage SetMessage(string message) {
        Message.SetText(message);
        return this;
    }
}
