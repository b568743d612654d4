/// <summary>
/// Options available in the in-game menu.
/// </summary>
public enum MenuOption
{
    Resume,
    Menu,
    Options,
    Restart,
    Continue
}
