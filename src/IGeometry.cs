/*
 * Gives a scale, a rotation and a translation for each integer index.
 */
using UnityEngine;

public interface IGeometry
{
    Vector3 GetScaleAtIndex(int index);
    Quaternion GetRotateAtIndex(int index);
    Vector3 GetTranslateAtIndex(int index);
}
