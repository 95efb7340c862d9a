/*
 * Device checks and the safe-area inset that screens return from WouldSafeAreaOffset: 44 units at
 * the top when DeviceWithEyebrow is true, zero otherwise.
 */
using UnityEngine;

public static class Helper {
  public static bool DeviceIsIphoneX() {
  	return false;
  }

  public static bool DeviceWithEyebrow() {
  	return false;
  }

  public static RectOffset SaveAreaRect() {
    return DeviceWithEyebrow() ? new RectOffset(0, 0, 44, 0) : new RectOffset(0, 0, 0, 0);
  }
}
