/// <summary>
/// Names the game's dialogs; None is zero, the default value.
/// </summary>
public enum DialogState { None, Exit, AboutUs, FreeCoin, NoLife, Guide, Vote }
