using System;

/// <summary>
/// One item of the store: what it grants, how it is paid, and its button.
/// </summary>
public class StoreCellItem
{
    public class ButtonState
    {
        public string NormalText;
        public string DisabledText;
        public bool IsActive;
        /// <summary>
        /// Until when (UTC) the button stays disabled; null when it is not held.
        /// </summary>
        public DateTime? DisabledTime;
    }

    public string Title;
    public string Brief;
    public string Icon;
    public Rewards Reward;
    public PaymentMethods Payment;
    public readonly ButtonState Button = new ButtonState();
}
