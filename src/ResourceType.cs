/// <summary>
/// Why a resource changed, as passed to AnalyticsManager.ResourcesStatus and logged.
/// </summary>
public enum ResourceType { gift, watchAd, recover_hearts, error }
