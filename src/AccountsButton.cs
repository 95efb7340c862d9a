/// <summary>
/// Plays the menu click sound, then dispatches an animated Present navigation action that opens the
/// Accounts dialog.
/// </summary>
public class AccountsButton : ButtonBehaviour
{
    public override void TaskOnClick()
    {
        AudioFxSound.Instance.Play("menu_click");
        Flux.Main.Dispatch(new NavigationActions.Present
        {
            Animate = true,
            Target = DialogTypes.Accounts
        });
    }
}
