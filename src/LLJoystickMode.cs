/// <summary>
/// Same members as JoystickMode, but a separate type, so converting between the two needs a cast.
/// </summary>
public enum LLJoystickMode
{
    AllAxis,
    Horizontal,
    Vertical
}
