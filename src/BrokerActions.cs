/*
 * Actions for the purchase flow: Ask and AskNation open a purchase dialog for a claim, Request
 * starts paying for it, ProcessPayment reports a provider's result keyed by payment id, and Award
 * grants the reward.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

public class BrokerActions
{
    
    public struct Ask:IAction
    {
        public Claim Claim;
    }
    public struct AskNation:IAction
    {
        public Claim Claim;
    }    
    
    public struct Request:IAction
    {
        public Claim Claim;
    }

    [FluxAttributes.FluxTag(Tag = FluxAttributes.TagTypes.System)]
    public struct ProcessPayment:IAction
    {
        public bool Success;
        public String PaymentId;
        public PurchaseFailureReason ReasonFailed;
        public PaymentProvider Provider;
        public string Message;
    }

    [FluxAttributes.FluxTag(Tag = FluxAttributes.TagTypes.System)]
    public struct Award:IAction
    {
        public Rewards Reward;
    }
}
