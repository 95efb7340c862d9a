/// <summary>
/// Void callback signature that receives a YandexAppMetricaConfig to apply.
/// </summary>
public delegate void ConfigUpdateHandler(YandexAppMetricaConfig config);
