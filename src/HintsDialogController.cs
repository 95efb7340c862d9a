/*
 * Presents the tips panel as a bottom sheet with clear dimming, no frame, and zero padding and
 * margin, then wires its four callbacks to dispatches. Each callback dismisses this dialog first
 * and sends the follow-up action in the same dispatch. The follow-ups are opening the store
 * screen, requesting an ad-video reward, asking for a store purchase, and using a hint.
 */
using System;
using System.Collections;

public class HintsDialogController : FluxDialogController
{
    public override IEnumerator DidLoad(object options)
    {
        IsDimmingClosed = true;
        BackgroundImageFrame = false;
        DimmingColor = UnityEngine.Color.clear;
        ModalTransitionStyle = ModalTransitionStyle.FromBottom;
        Padding = new UnityEngine.RectOffset(0, 0, 0, 0);
        Margin = new UnityEngine.RectOffset(0, 0, 0, 0);
        {
            var child = AddChild<Tips>();
            // The shop and use callbacks dismiss without animation, while the ad and buy callbacks
            // dismiss with animation.
            child.SetShopAction(new Action(() => {
                    Flux.Main.Dispatch(new IAction[] {
                        new NavigationActions.Dismiss {Animate = false},
                        new NavigationActions.Push {Animate = true, Target = ScreenTypes.Store},
                    });
                }))
                .SetAdsAction(new Action<Rewards>((reward) => {
                    // The ad reward goes through BrokerActions.Request with AdsVideo payment,
                    // while the buy callback below uses BrokerActions.Ask with Store payment. Both
                    // pass a null context.
                    Flux.Main.Dispatch(new IAction[] {
                        new NavigationActions.Dismiss {Animate = true},
                        new BrokerActions.Request {
                            Claim = Claim.Create(reward: reward, payment: PaymentMethods.AdsVideo, context: null)
                        },
                    });
                }))
                .SetBuyAction(new Action<Rewards>((reward) => {
                    Flux.Main.Dispatch(new IAction[] {
                        new NavigationActions.Dismiss {
                            Animate = true,
                        },
                        new BrokerActions.Ask {
                            Claim = Claim.Create(reward: reward, payment: PaymentMethods.Store, context: null),
                        },
                    });
                }))
                .SetUseAction(new Action<Hints>((hint) => {
                    Flux.Main.Dispatch(new IAction[] {
                        new NavigationActions.Dismiss {Animate = false},
                        new HintsActions.Use {Hint = hint},
                    });
                }));
        }
        return base.DidLoad(options);
    }
}
