/// <summary>
/// The values are Android's Toast.LENGTH_SHORT and Toast.LENGTH_LONG.
/// </summary>
public enum ToastLength { length_short = 0, length_long = 1 }
