/*
 * Shows the Reset object only when running on the iPhone player.
 */
using UnityEngine;

public class Settings : MonoBehaviour
{
    public GameObject Reset;

    private void Awake()
    {
        Reset.SetActive(Application.platform == RuntimePlatform.IPhonePlayer);
    }
}
