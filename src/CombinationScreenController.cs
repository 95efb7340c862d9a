/*
 * Shows the outcome of combining two elements from a Recipe: the source elements on the left and
 * right, the resulting elements with their groups, and a toolbar. The share button presents the
 * share dialog for the first result. The OK button either runs the caller's OnClose or, when none
 * is given, is created without an action.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

public class CombinationScreenController : ScreenController {
  public struct Options {
    public Recipe  Recipe;
    public Action OnClose;
  }

  public override IEnumerator DidLoad(object options) {
    // options must be a boxed Options, or the unboxing throws.
    return DidLoad((Options)options);
  }

  protected override RectOffset WouldSafeAreaOffset() {
    return Helper.SaveAreaRect();
  }

  private IEnumerator DidLoad(Options options) {
  	FooterHeight   = 81f;
    Padding        = new RectOffset(left: 0, right: 0, top: 0, bottom: 0);
    Margin         = new RectOffset(left: 20, right: 20, top: 0, bottom: 20);
    ModalTransitionStyle = global::ModalTransitionStyle.No;

    // The caption depends on Recipe.Count: 0 or 1 gives the one-element text, 2 or more gives the
    // two-element text.
    var result = AddChild<ResultCombination>()
      .SetCaption(options.Recipe.Count <= 1 ? "@Created one new element" : "@Created two new elements")
      .SetResult(
        (from id in options.Recipe.results
        let it = Game.DataSet.GetElementById(id)
        select new ResultCombination.ResultComponent() {
          // Each result id is looked up in the data set, and the group picture and name come from
          // that element's group.
          ImageElement  = it.PictureKey,
          TitleElement  = it.LocalizedName,
          BriefElement  = it.LocalizedDescription,
          ImageGroup    = Game.DataSet.GetGroupById(it.@group).PictureKey,
          TitleGroup    = Game.DataSet.GetGroupById(it.@group).LocalizedName
        })
        .ToArray()
      )
      .SetComponent(new ResultCombination.Component() {
        Image = Game.DataSet.GetElementById(options.Recipe.a).PictureKey,
        Title = Game.DataSet.GetElementById(options.Recipe.a).LocalizedName
      }, Side.Left);

    result.SetComponent(new ResultCombination.Component() {
      Image = Game.DataSet.GetElementById(options.Recipe.b).PictureKey,
      Title = Game.DataSet.GetElementById(options.Recipe.b).LocalizedName
    }, Side.Right);

    var toolbar = this.AddToolbarBar<BorderButtonToolbar>();

    {
			// Every share field reads the first result, and First throws InvalidOperationException
			// when results is empty.
			var share = new NavigationActions.Present {
				Animate = true,
				Target  = DialogTypes.Share,
				Options = new ShareDialogController.Options {
					Kind = ShareTypes.Element,
          Link = ShareService.GetShareLink(Game.DataSet.GetElementById(options.Recipe.results.First())),
          Picture = Game.DataSet.GetElementById(options.Recipe.results.First()).picture,
          Caption = Game.DataSet.GetElementById(options.Recipe.results.First()).LocalizedName,
          Describe = Game.DataSet.GetElementById(options.Recipe.results.First()).LocalizedFlavor
				}
			};

      // The share item is always visible, and exactly one OK item is: the plain one when OnClose
      // is null, and the one bound to OnClose otherwise.
      toolbar
        .AddItem(ToolbarItem.Create(ToolbarItemType.GreenButton, share, "@screen.game.button.share"), visible: true)
        .AddItem(ToolbarItem.Create(ToolbarItemType.GreyButton, "@screen.game.button.ok"), visible: options.OnClose == null)
        .AddItem(ToolbarItem.Create(ToolbarItemType.GreyButton, options.OnClose, "@screen.game.button.ok"), visible: options.OnClose != null);

      return base.DidLoad(options);
    }
  }
}
