/*
 * Turns the MaskableGraphic of a RectTransform and all its descendants on or off.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ru.cyvomex.tanks.utils
{
  /// <summary>
  /// Рендеринг вкл/откл  
  /// </summary>
  public class OnOffRender
  {
    public OnOffRender()
    {
    }

    public static void setVisible(RectTransform parent, bool isVisible)
    {
      MaskableGraphic graphic = parent.GetComponent<MaskableGraphic>();
      // Objects without a graphic are skipped, but their children are still visited.
      if (graphic != null && isVisible != graphic.enabled)
      {
        graphic.enabled = isVisible;
      }

      foreach(RectTransform child in parent)
      {
        setVisible(child, isVisible);
      }
    }
  }
}
