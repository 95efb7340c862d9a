/*
 * Maps each BarItemType to what the bar needs to build it: a prefab path chosen by content kind, a
 * default click action and an icon path. GetTypeContent sorts types into Text, Segments or Button,
 * and GetPathPrefab picks a prefab from that sorting. GetDefaultAction wraps navigation and social
 * actions with Flux.Main.DispatchFunc, and GetIconPath resolves image paths.
 */
using System;

public static class BarItemTypeExtensions
{

    public static string GetPathPrefab(this BarItemType target)
    {
        // Title gets the Text prefab, Segments gets the Segments prefab and every other type gets
        // the Button prefab, so the default branch is never reached with values from
        // GetTypeContent.
        switch (target.GetTypeContent())
        {
            case BarItemTypeContent.Text:
                return Documents.ComponentUrl("BarItem/Text");
            case BarItemTypeContent.Button:
                return Documents.ComponentUrl("BarItem/Button");
            case BarItemTypeContent.Segments:
                return Documents.ComponentUrl("BarItem/Segments");
            default:
                throw new ArgumentOutOfRangeException(nameof(target), target, null);
        }
    }
      
	public static BarItemTypeContent GetTypeContent(this BarItemType target)
	{
		switch (target)
		{
			case BarItemType.Title:
				return BarItemTypeContent.Text;
			case BarItemType.Segments:
				return BarItemTypeContent.Segments;
			// Every type other than Title and Segments counts as a button, including enum values
			// not listed here.
			default:
				return BarItemTypeContent.Button;
		}
	}

	/// <summary>
	/// Title and Segments get a no-op so the result can be invoked without a null check. Any type
	/// without a case throws ArgumentOutOfRangeException.
	/// </summary>
	public static Action GetDefaultAction(this BarItemType target)
	{
		switch (target)
        {
            case BarItemType.Title:
            case BarItemType.Segments:
                return () => { };
            case BarItemType.GameCenter:
                // Each action object is built once per GetDefaultAction call and handed to
                // DispatchFunc, whose returned Action becomes the result.
                return Flux.Main.DispatchFunc(new SocialActions.ShowAchievements());
            case BarItemType.Leaderboard:
                return Flux.Main.DispatchFunc(new SocialActions.ShowLeaderboard());
            case BarItemType.Exit:
                return Flux.Main.DispatchFunc(new NavigationActions.Dismiss {Animate = true});
            // Back dispatches the same animated Dismiss as Exit; the two differ only in icon.
            case BarItemType.Back:
				return Flux.Main.DispatchFunc(new NavigationActions.Dismiss { Animate = true });
            case BarItemType.Next:
                return Flux.Main.DispatchFunc(new NavigationActions.Push { Animate = true, Target = ScreenTypes.DescribeTips });
            case BarItemType.Rules:
				return Flux.Main.DispatchFunc(new NavigationActions.Push() { Animate = true, Target = ScreenTypes.Rules });
			case BarItemType.Book:
				return Flux.Main.DispatchFunc(new NavigationActions.Push() { Animate = true, Target = ScreenTypes.Book });

			// Tips presents the Hints dialog instead of pushing a screen.
			case BarItemType.Tips:
				return Flux.Main.DispatchFunc(new NavigationActions.Present { Animate = true, Target = DialogTypes.Hints });

			case BarItemType.Store:
				return Flux.Main.DispatchFunc(new NavigationActions.Push() { Animate = true, Target = ScreenTypes.Store });
			case BarItemType.Achievements:
				return Flux.Main.DispatchFunc(new NavigationActions.Push() { Animate = true, Target = ScreenTypes.Achievements });

			default:
				throw new ArgumentOutOfRangeException(nameof(target), target, null);
		}
	}

	/// <summary>
	/// Unlike the other mappings, this one never throws: Segments, Title and any unlisted type get
	/// an empty string.
	/// </summary>
	public static string GetIconPath(this BarItemType target)
	{
		switch (target)
		{
			case BarItemType.Back:
				return Documents.ImagesUrl("BarItem/game_menu_btn_back");
			case BarItemType.Rules:
				return Documents.ImagesUrl("BarItem/game_menu_help");
			case BarItemType.Book:
				return Documents.ImagesUrl("BarItem/game_menu_history");
			case BarItemType.Tips:
				return Documents.ImagesUrl("BarItem/game_menu_heartphone");
			case BarItemType.Store:
				return Documents.ImagesUrl("BarItem/game_menu_btn_purchase");
			case BarItemType.Achievements:
				return Documents.ImagesUrl("BarItem/game_menu_achievement");
			case BarItemType.GameCenter:
				return Documents.ImagesUrl("BarItem/game_menu_gamecenter");
			case BarItemType.Exit:
				return Documents.ImagesUrl("BarItem/game_menu_exit");
			case BarItemType.Leaderboard:
				return Documents.ImagesUrl("BarItem/game_menu_leaderboard");
			case BarItemType.Next:
				return Documents.ImagesUrl("BarItem/game_menu_btn_next");
			case BarItemType.Segments:
				return string.Empty;
			case BarItemType.Title:
				return string.Empty;

			default:
				return string.Empty;
		}
	}
}
