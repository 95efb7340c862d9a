/// <summary>
/// Actions to spend a hint, or renew one with an amount and time.
/// </summary>
public class HintsActions
{
    public struct Use:IAction
    {
        public Hints Hint;
    }
    public struct Renewal:IAction
    {
        public Hints Hint;
        public int Amount;
        public int Time;
    }
}
