/*
 * Loads fonts by name from the Resources Fonts folder and caches each result, including null.
 */
using UnityEngine;

namespace ru.cyvomex.tanks.utils
{
	public class UtilFonts
	{
		
    public static Font get(string nameFont)
    {
      if(cache.ContainsKey(nameFont)) 
      {
        return cache[nameFont];
      }

      Font font = Resources.Load<Font> ("Fonts/" + nameFont);
      cache.Add (nameFont, font);
      return font;
    }

    /// <summary>
    /// Static initializers run in declaration order, so this cache must stay above the font fields
    /// that call get.
    /// </summary>
    private static System.Collections.Generic.Dictionary<string, Font> cache = 
			new System.Collections.Generic.Dictionary<string, Font> ();

    public static Font PT_SANS_BOLD = get("PTSansBold");
    public static Font PTN57F = get("PTN57F");
	}
}
