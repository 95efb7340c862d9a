/*
 * Returns the first sprite whose name exactly equals findName, or null if there is none.
 */
using UnityEngine;
using SmartLocalization;


namespace ru.cyvomex.tanks.utils
{

  public class SpriteUtils
  {

    public SpriteUtils()
    {
    }

    public static Sprite find(Sprite[] sprites, string findName)
    {
      foreach (Sprite sprite in sprites)
			{
				if (sprite.name.Equals(findName))
				{
					return sprite;
				}
			}
      return null;
    }
  }
}
