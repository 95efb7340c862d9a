using System;
using UnityEngine;
using UnityEngine.UI;

public class MusicCheckbox: MonoBehaviour
{
    public void OnChanged(bool val)
    {
        // Stored as 1 or 0 so Start can compare against 1.
        PlayerPrefs.SetInt("MusicEnabled", Convert.ToInt32(val));
    }
	
    // Use this for initialization
    void Start ()
    {
        Toggle toggle = GetComponent<Toggle>();
        // A missing key reads as 0, so music starts unchecked until the player enables it.
        toggle.isOn = (PlayerPrefs.GetInt("MusicEnabled") == 1);
    }
	
    // Update is called once per frame
    void Update ()
    {
		
    }
}
