/*
 * Lets the user pick a social network for sharing. It dispatches a SocialActions.Share carrying
 * the link, kind, picture, caption and description from the options, plus the chosen network.
 */
using System.Collections;
using System;
using UnityEngine;

public class ShareDialogController : DialogController
{
    /// <summary>
    /// Options is a class rather than a struct as in the other dialogs. Link's default applies
    /// whenever a caller leaves it unset, and a null options object passes the cast.
    /// </summary>
    public class Options
    {
        public string Link = "http://game.example";
        public string Picture;
        public string Caption;
        public string Describe;
        public ShareTypes Kind;
    }

    public override IEnumerator DidLoad(object options)
    {
        return DidLoad((Options)options);
    }

    public IEnumerator DidLoad(Options options)
    {
        IsDimmingClosed = true;
        {
            var header = AddHeader<Header>();
            header.SetText("@screen.game.button.share");
        }
        {
            var child = AddChild<Share>();
            // The callback captures options, so its fields are read when a network is chosen, not
            // when the dialog loads.
            child.SetSelectedAction(new Action<SocialNetwork>(network => {
                Flux.Main.Dispatch(new IAction[] {
                    new SocialActions.Share {
                        Link = options.Link,
                        Kind = options.Kind,
                        Picture = options.Picture,
                        Caption = options.Caption,
                        Describe = options.Describe,
                        Network = network,
                    },
                });
            }));
        }
        {
            var toolbar = AddToolbarBar<ButtonToolbar>();
            toolbar.AddItem(ToolbarItem.Create(ToolbarItemType.GreenButton, "@screen.game.button.ok"), true);
        }
        return base.DidLoad(options);
    }
}
