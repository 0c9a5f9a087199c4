/*
 * On a crowd leader's "NameHolder" child: the leader's shown name, which its FSTrackGameObject label
 * writes here.
 */
using UnityEngine;

public class FSNamePostion : MonoBehaviour
{
    public new string name;
}
