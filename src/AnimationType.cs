/*
 * Values act as bit flags: each combined member is FLOAT_UPDOWN (1) plus one rotation axis, for
 * example 1 + 4 = 5.
 */
using System;


[Serializable]
public enum AnimationType
{
    NONE = 0,
    FLOAT_UPDOWN = 1,
    ROTATE_X = 2,
    ROTATE_Y = 4,
    ROTATE_Z = 8,
    FLOAT_UPDOWN_AND_ROTATE_X = 3,
    FLOAT_UPDOWN_AND_ROTATE_Y = 5,
    FLOAT_UPDOWN_AND_ROTATE_Z = 9
}
