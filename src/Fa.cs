/*
 * Has no behaviour; its only callback, Awake, is empty.
 */
using UnityEngine;

public class Fa : MonoBehaviour {

    void Awake()
    {
    }
}
