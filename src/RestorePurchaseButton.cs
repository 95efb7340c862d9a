/// <summary>
/// A button behaviour whose TaskOnClick override contains no statements.
/// </summary>
public class RestorePurchaseButton : ButtonBehaviour {
    public override void TaskOnClick()
    {
    }
}
