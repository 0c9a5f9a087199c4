/*
 * Serializable settings that pair an AnimationType with a rotation speed, a floating speed and a
 * floating height.
 */
using System;
[Serializable]
public struct AnimationProperties
{
    public AnimationType animationType;

    public float rotationSpeed, floatingSpeed;

    public float floatingHeight;
}
