/*
 * Builds the achievements screen: a table whose selection presents the achievement detail dialog
 * for the chosen achievement, and a navigation bar with exit, title, game center and leaderboard
 * items. Both are added before the base DidLoad runs, and the screen takes its safe-area inset
 * from Helper.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AchievementScreenController : ScreenController {
	public override IEnumerator DidLoad(object options) {
		AddChild<AchievementsTable>()
		  .SetOnSelected(
		    (achievement) => {
		      Flux.Main.Dispatch(new NavigationActions.Present {
		      	Animate = true,
		      	Target  = DialogTypes.AchievementDetail,
		      	Options = new AchievementDetailDialogController.Options {
		      		Achievement   = achievement
		      	}
		      });
		    });

		this.AddNavigatonBar<NavigationBar>()
		.AddItem(BarItem.Create(BarItemType.Exit, String.Empty))
		.AddItem(BarItem.Create(BarItemType.Title, "@screen.achievement.title"))
    .AddItem(BarItem.Create(BarItemType.GameCenter, String.Empty))
    .AddItem(BarItem.Create(BarItemType.Leaderboard, String.Empty));

		return base.DidLoad(options);
	}

	protected override RectOffset WouldSafeAreaOffset() {
		return Helper.SaveAreaRect();
	}
}
