/// <summary>
/// What a resource is counted in, as AnalyticsManager.ResourcesStatus logs it.
/// </summary>
public enum ResourceCurrency { coin, heart, spin }
