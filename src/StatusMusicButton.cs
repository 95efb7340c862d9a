/// <summary>
/// Music on/off toggle: its first state comes from Game.Settings.Music, and each change dispatches
/// a SettingsActions.Music action and plays a click.
/// </summary>
public class StatusMusicButton : ToggleBehaviour
{
    protected override bool DetermineDefaultStatus()
    {
        return Game.Settings.Music;
    }

    public override void TaskOnChange(bool changed)
    {
        Flux.Main.Dispatch(new SettingsActions.Music
        {
            Status = changed
        });
        AudioFxSound.Instance.Play("menu_click");
    }
}
