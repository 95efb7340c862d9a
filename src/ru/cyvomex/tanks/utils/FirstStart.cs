/*
 * Gives the player three of each tip item on the first start, but only if they own none of them. A
 * PlayerPrefs key records that the grant was made, so later calls to check return early.
 */
using ru.cyvomex.tanks;
using ru.cyvomex.tanks.utils;
using UnityEngine;

namespace ru.cyvomex.tanks.utils
{
  internal class FirstStart
  {
    // Ключ PlayerPrefs
    private static string PLAYER_PREFS_KEY_IS_FIRST_START = "PLAYER_PREFS_KEY_IS_FIRST_START";

    public FirstStart() { }

    /// <summary>
    /// Проверка первого 
    /// </summary>
    public static void check()
    {            
       // A positive balance of any tip item skips the grant, and the flag is not written in that
       // case.
       if(ShopInventoryWrapper.GetItemBalance("tip.element.item") > 0
        ||ShopInventoryWrapper.GetItemBalance("tip.group.item") > 0
        ||ShopInventoryWrapper.GetItemBalance("tip.combination.item") > 0)
      {
             return  ;        
      }

      string isFirsStart = PlayerPrefs.GetString(PLAYER_PREFS_KEY_IS_FIRST_START, string.Empty);
      // Any non-empty stored value means the grant was already made, not only the "false" written
      // below.
      if (isFirsStart != null && isFirsStart.Length > 0)
        return;
            
      workInit();
            // Запоминаем что это был первый запуск
      PlayerPrefs.SetString(PLAYER_PREFS_KEY_IS_FIRST_START, "false");
      PlayerPrefs.Save();
    }
    
    private static void workInit()
    {
      ShopInventoryWrapper.AddItem("tip.element.item", 3);
      ShopInventoryWrapper.AddItem("tip.group.item", 3);
      ShopInventoryWrapper.AddItem("tip.combination.item", 3);
        	}
  }
}
