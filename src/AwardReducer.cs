/*
 * Turns a granted reward into its effect. For each Award the dispatcher first applies the grant
 * (hint balances, timed border hints with cooldowns, country unlocks, or disabling wrong-act
 * adverts), then, for the three advert tip rewards only, serves HintsActions.Use so the granted
 * tip is spent at once. Advert rewards also reset the game's error count; purchased packs leave it
 * alone.
 */
using System;

public class AwardReducer:IReducer<AppState>
{
    /// <summary>
    /// Unknown reward values throw ArgumentOutOfRangeException; Nothing is accepted and ignored.
    /// </summary>
    public void Handle(BrokerActions.Award action, AppState state)
    {
        switch (action.Reward)
        {
            case Rewards.Nothing:
                break;
            
            //rewards for video
            case Rewards.AdsTipGroup:
                // Advert tips add one use and set a cooldown of 60*60*1000 = 3,600,000, which the
                // comments below call one hour; CountError is zeroed so the advert error
                // thresholds start counting again.
                Game.HintsContainer.RenewalBalance(Hints.AdsTipGroup, 1);
                Game.HintsContainer.RenewalCooldown(Hints.AdsTipGroup, 60 * 60 * 1000);
                state.Game.CountError = 0;
                break;
            case Rewards.AdsTipElement:
                Game.HintsContainer.RenewalBalance(Hints.AdsTipElement, 1);//+1 Tip
                Game.HintsContainer.RenewalCooldown(Hints.AdsTipElement, 60 * 60 * 1000);//+1 hour
                state.Game.CountError = 0;
                break;
            case Rewards.AdsTipCombination:
                Game.HintsContainer.RenewalBalance(Hints.AdsTipCombination, 1);//+1 Tip
                Game.HintsContainer.RenewalCooldown(Hints.AdsTipCombination, 60 * 60 * 1000);//+1 hour
                state.Game.CountError = 0;
                break;
            case Rewards.AdsBorderDuplicate:
                // Advert border rewards extend the hint's active time rather than a balance, by
                // the same 3,600,000 as the cooldown.
                Game.HintsContainer.RenewalTime(Hints.BorderDuplicate,60*60*1000);
                Game.HintsContainer.RenewalCooldown(Hints.BorderDuplicate, 60 * 60 * 1000);//+1 hour
                state.Game.CountError = 0;
                break;
            case Rewards.AdsBorderNoReaction:
                Game.HintsContainer.RenewalTime(Hints.BorderNoReaction,60*60*1000);
                Game.HintsContainer.RenewalCooldown(Hints.BorderNoReaction, 60 * 60 * 1000);//+1 hour
                state.Game.CountError = 0;
                break;
            case Rewards.AdsBorderFinalElements:
                Game.HintsContainer.RenewalTime(Hints.BorderFinalElements,60*60*1000);
                Game.HintsContainer.RenewalCooldown(Hints.BorderFinalElements, 60 * 60 * 1000);//+1 hour
                state.Game.CountError = 0;
                break;
            //небольшой запас
            case Rewards.TipGroup15:
                // Purchased packs only raise the balance: 15 group tips here, 20 element tips and
                // 10 combination tips below, with no cooldown and no error-count reset.
                Game.HintsContainer.RenewalBalance(Hints.TipGroup,15);
                break; 
            case Rewards.TipElement20:
                Game.HintsContainer.RenewalBalance(Hints.TipElement,20);
                break;
            case Rewards.TipCombination10:
                Game.HintsContainer.RenewalBalance(Hints.TipCombination,10);
                break;
            case Rewards.BorderDuplicate:
                // Purchased border hints use 24*60*60*1000 = 86,400,000, twenty-four times the
                // advert duration, for both active time and cooldown.
                Game.HintsContainer.RenewalTime(Hints.BorderDuplicate,24*60*60*1000);
                Game.HintsContainer.RenewalCooldown(Hints.BorderDuplicate,24*60*60*1000);
                break;
            case Rewards.BorderNoReaction:
                Game.HintsContainer.RenewalTime(Hints.BorderNoReaction,24*60*60*1000);
                Game.HintsContainer.RenewalCooldown(Hints.BorderNoReaction,24*60*60*1000);
                break;
            case Rewards.BorderFinalElements:
                Game.HintsContainer.RenewalTime(Hints.BorderFinalElements,24*60*60*1000);
                Game.HintsContainer.RenewalCooldown(Hints.BorderFinalElements,24*60*60*1000);
                break;
            case Rewards.UkUnlock:
                // Country rewards go through UnlockCountryIfNeeded rather than unlocking
                // unconditionally.
                Game.UnlockCountryIfNeeded(CountryCodes.Uk);
                break;
            case Rewards.UsaUnlock:
                Game.UnlockCountryIfNeeded(CountryCodes.Usa);
                break;
            case Rewards.FranceUnlock:
                Game.UnlockCountryIfNeeded(CountryCodes.France);
                break;
            case Rewards.GermanyUnlock:
                Game.UnlockCountryIfNeeded(CountryCodes.Germany);
                break;
            
            // Case order does not affect matching in C#, so WrongactsAdsDisable below is still
            // handled and only values with no case reach this throw.
            default:
                throw new ArgumentOutOfRangeException();
            case Rewards.WrongactsAdsDisable:
                Game.SetWrongactsAdsDisable();
                break;
        }
    }

    /// <summary>
    /// Runs after the grant for the same Award, so the Use it serves meets a balance already raised
    /// by one; HintsReducer returns early on a balance of zero or less. Other rewards match no case
    /// and do nothing.
    /// </summary>
    public void Handle(BrokerActions.Award action, IStore store, AppState state)
    {
        switch (action.Reward)
        {
            case Rewards.AdsTipGroup:
                store.Serve(new HintsActions.Use()
                {
                    Hint = Hints.AdsTipGroup
                });
                break;
            case Rewards.AdsTipElement:
                store.Serve(new HintsActions.Use()
                {
                    Hint = Hints.AdsTipElement
                });
                break;
            case Rewards.AdsTipCombination:
                store.Serve(new HintsActions.Use()
                {
                    Hint = Hints.AdsTipCombination
                });
                break;
        }
    }

    public void Handle(IAction action, IStore store, AppState state)
    {
        // Both overloads run for every Award, in this order: grant first, then spend.
        if (action is BrokerActions.Award)
        {
            Handle((BrokerActions.Award)action,state);
        }

        if (action is BrokerActions.Award)
        {
            Handle((BrokerActions.Award) action, store, state);
        }



    }
}
