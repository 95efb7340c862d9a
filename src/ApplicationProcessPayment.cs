/*
 * Two payment callback signatures: success receives the provider and id, and failure also receives
 * Unity Purchasing's reason and a message.
 */
using UnityEngine.Purchasing;

public delegate void ApplicationProcessPayment(PaymentProvider provider, string id);
public delegate void ApplicationProcessPaymentFailed(PaymentProvider provider, string id, PurchaseFailureReason reason, string message);
