/// <summary>
/// Sound on/off toggle: its first state comes from Game.Settings.Sound, and each change dispatches
/// a SettingsActions.Sound action and plays a click.
/// </summary>
public class StatusSoundButton : ToggleBehaviour
{
    protected override bool DetermineDefaultStatus()
    {
        return Game.Settings.Sound;
    }

    public override void TaskOnChange(bool changed)
    {
        Flux.Main.Dispatch(new SettingsActions.Sound
        {
            Status = changed
        });
        AudioFxSound.Instance.Play("menu_click");
    }
}
