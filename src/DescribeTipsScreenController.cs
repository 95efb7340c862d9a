/*
 * Shows the tips table under a navigation bar with back, title and store items, and takes its
 * safe-area inset from Helper.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DescribeTipsScreenController : ScreenController {
	public override IEnumerator DidLoad(object options) {
		AddChild<TipsTable>();

	  this
	    .AddNavigatonBar<NavigationBar>()
      .AddItem(BarItem.Create(BarItemType.Back, String.Empty))
      .AddItem(BarItem.Create(BarItemType.Title, "@screen.help2.title"))
      .AddItem(BarItem.Create(BarItemType.Store, String.Empty));
		return base.DidLoad(options);
	}

	protected override RectOffset WouldSafeAreaOffset() {
	  return Helper.SaveAreaRect();
	}
}
