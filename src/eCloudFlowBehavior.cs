/// <summary>
/// Two cloud flow behaviours: switching between left and right, or flowing the same way.
/// </summary>
public enum eCloudFlowBehavior
{
    SwitchLeftRight,
    FlowTheSameWay
}
