/*
 * On Start, deletes every PlayerPrefs key, which wipes all locally saved data.
 */
using UnityEngine;

public class TestCleanAll : MonoBehaviour
{
	// Use this for initialization
	private void Start ()
	{
		PlayerPrefs.DeleteAll();
	}
}
