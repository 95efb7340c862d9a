/*
 * Pooled view for one notice, filled and hidden by Notify.
 */
using UnityEngine.UI;
using UnityNightPool;

public class NotifyCell : PoolObject
{
    public Text Title;
    public Image Picture;
    public Text Description;
    public ButtonBehaviour Button;
}
