/// <summary>
/// The player's control setting.
/// </summary>
public class GameSettings
{
    public enum ControlType
    {
        Swipe
    }

    public ControlType controlType = ControlType.Swipe;
}
