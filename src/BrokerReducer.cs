/*
 * Runs the purchase pipeline around a list of pending claims. Ask and AskNation show a dialog
 * whose purchase button dismisses it and dispatches Request; Request records the claim and starts
 * a provider; ProcessPayment matches the result back to the claim, shows an alert on failure, and
 * on success stores the purchase and serves Award.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;

public class BrokerReducer:IReducer<AppState>
{
    /// <summary>
    /// Queues the claim before starting any provider, so the ProcessPayment answering it can look
    /// it up by PaymentId; the switch then picks the provider from the claim's payment method and
    /// throws on any other value.
    /// </summary>
    public void Handle(BrokerActions.Request action, IStore store, BrokerState state)
    {
        //Добавляем в очередь обработки
        state.PendingsList.Add(action.Claim);
        //определитесь какой провайдер выполнения
        switch (action.Claim.Payment)
        {
            //Выводим на экран рекламу
            case PaymentMethods.AdsVideo:
                // Advert payments hand the claim's PaymentId to the ads manager.
                Game.AdsManager.InitiateVideo(action.Claim.PaymentId);
                break;
            case PaymentMethods.AdsInterstitial:
                string str = action.Claim.PaymentId;
                var result = Game.AdsManager.InitiateInterstitial(str);
                break;
            //Проводим оплату
            case PaymentMethods.Store:
                // Store payments start an in-app purchase for the same id.
                Game.IapManager.InitiatePurchase(action.Claim.PaymentId);
                break;
            //Отгружаем
            case PaymentMethods.Free:
                    // Free claims need no provider: a successful System payment is served at once,
                    // and it finds the claim queued above.
                    store.Serve(new BrokerActions.ProcessPayment()
                    {
                        PaymentId = action.Claim.PaymentId,
                        Provider = PaymentProvider.System,
                        Success = true
    
                    });
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    public void Handle(BrokerActions.ProcessPayment action, IStore store, BrokerState state)
    {
        Rewards reward;

        // Takes the first pending claim with this payment id, so with duplicates one entry is
        // consumed per result.
        var claim = state.PendingsList.FirstOrDefault(i => i.PaymentId == action.PaymentId);
        if (claim == null)
        {
            Debug.LogWarning("Claim not found for payment:"+action.PaymentId);
            // Without a pending claim the reward is looked up from the payment id alone, so a
            // result for an unlisted claim can still be granted.
            reward = PairRewardIds.GetReward(action.PaymentId);

        }
        else
        {
            // The claim is removed before the success check, so a failed or cancelled payment also
            // leaves the list and a retry needs a new Request.
            state.PendingsList.Remove(claim);
            reward = claim.Reward;
        }

        //игрок отменил просмотр
        if (!action.Success)
        {
            // Failures show an alert whose message depends on the provider: the advert text for
            // Ads, the cancelled-payment text for any other; no reward is given.
            store.Serve(new NavigationActions.Present()
            {
                Animate = true,
                Target = DialogTypes.AlertMessage,
                Options = new AlertMessageDialogController.Options()
                {
                    Message = action.Provider==PaymentProvider.Ads?"@dialog.ads.failed":"@dialog.payment.canceled",
                    Title = "@dialog.error.title",
                }

            });
            return;
        }

        //Сохраняем покупки
        Game.PurchasesContainer.AddPurchase(reward.GetStoreId(), action.Provider);

        //Выдаем обещанное
        store.Serve(new BrokerActions.Award(){Reward = reward});
        
    }

    public void Handle(BrokerActions.Ask action, IStore store, BrokerState state)
    {
        // The header comes from the reward's confirm text and the rest from the claim payload;
        // OnPurchase dispatches Dismiss then Request through Flux.Main, carrying the original
        // claim.
        store.Serve(new NavigationActions.Present()
        {
            Animate = true,
            Target = DialogTypes.Purchase,
            Options = new PurchaseTipDialogController.Options()
            {
                Header = action.Claim.Reward.GetConfirm(),
                Title = action.Claim.Payload.Title,
                Brief = action.Claim.Payload.Brief,
                Cost = action.Claim.Payload.Cost,
                Icon = action.Claim.Payload.Icon,
                OnPurchase = Flux.Main.DispatchFunc(new IAction[]
                {
                    new NavigationActions.Dismiss() {Animate = true},
                    new BrokerActions.Request()
                    {
                        Claim = action.Claim
                    }
                })
            }
        });

    }

    /// <summary>
    /// Same flow as Ask with the nation dialog; IsFree is set when the claim uses the Free method,
    /// and the note is formatted with GetCountOpenedElements(-1) and GetCountElementsForDiscount.
    /// </summary>
    public void Handle(BrokerActions.AskNation action, IStore store, BrokerState state)
    {
        store.Serve(new NavigationActions.Present()
        {
            Animate = true,
            Target = DialogTypes.PurchaseNation,
            Options = new PurchaseNationDialogController.Options()
            {
                Title = action.Claim.Payload.Title,
                Brief = action.Claim.Payload.Brief,
                Cost = action.Claim.Payload.Cost,
                Flag = action.Claim.Payload.Icon,
                IsFree = action.Claim.Payment==PaymentMethods.Free,
                Note = "@nations.need.elements".Localized(Game.GetCountOpenedElements(-1),Game.GetCountElementsForDiscount()),
                OnPurchase = Flux.Main.DispatchFunc(new IAction[]
                {
                    new NavigationActions.Dismiss() {Animate = true},
                    new BrokerActions.Request()
                    {
                        Claim = action.Claim
                    }
                })
            }
        });

    }


    /// <summary>
    /// Each handler receives only the broker slice of the app state.
    /// </summary>
    public void Handle(IAction action, IStore store, AppState state)
    {
        if (action is BrokerActions.Request)
        {
            Handle((BrokerActions.Request)action, store, state.Broker);
        }
        if (action is BrokerActions.ProcessPayment)
        {
            Handle((BrokerActions.ProcessPayment)action, store, state.Broker);
        }
        if (action is BrokerActions.Ask)
        {
            Handle((BrokerActions.Ask)action, store, state.Broker);
        }
        if (action is BrokerActions.AskNation)
        {
            Handle((BrokerActions.AskNation)action, store, state.Broker);
        }






    }
}
