using System.Collections;
using UnityEngine;

/// <summary>
/// Keeps a routine running on the object it is added to.
/// </summary>
public class Ticker : MonoBehaviour
{
    public void Tick(IEnumerator routine)
    {
        StartCoroutine(routine);
    }
}
