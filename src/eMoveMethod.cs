/*
 * Movement patterns: straight left-right or up-down, or circular in the XY, XZ or YZ plane in
 * either direction.
 */
using UnityEngine;

public enum eMoveMethod
{
    LeftRight,
    UpDown,
    CircularXY_Clockwise,
    CircularXY_CounterClockwise,
    CircularXZ_Clockwise,
    CircularXZ_CounterClockwise,
    CircularYZ_Clockwise,
    CircularYZ_CounterClockwise
}
