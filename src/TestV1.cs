/*
 * On Start, writes sample v1 save data into PlayerPrefs through Data.SetDataV1.
 */
using UnityEngine;
using V1;

public class TestV1 : MonoBehaviour
{
    private void Start()
    {
        Data.SetDataV1();
    }
}
