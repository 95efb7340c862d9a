/*
 * Holds a texture together with a VK user id.
 */
using UnityEngine;

public class VKFriedImage
{
  public Texture2D Img;
  public long VKUserId;

  public VKFriedImage()
  {
  }
}
