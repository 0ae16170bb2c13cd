/// <summary>
/// Menu screens; INITIAL_MENU is zero, so it is the default value.
/// </summary>
public enum MenuState { INITIAL_MENU, Main, levelSelection, Levels }
