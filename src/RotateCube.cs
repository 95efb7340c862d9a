/*
 * Spins its object about its local up axis at Degree_per_second degrees each second.
 */
using UnityEngine;

public class RotateCube : MonoBehaviour
{
  public int Degree_per_second;

  void Start()
  {
  }

  void Update()
  {
    transform.Rotate(Vector3.up, Degree_per_second * Time.deltaTime);
  }
}
