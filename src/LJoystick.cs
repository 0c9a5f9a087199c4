/*
 * The joystick of LXZZ: Joystick's body with the LLJoystickMode mode type.
 */
public class LJoystick : Joystick<LLJoystickMode>
{
}
