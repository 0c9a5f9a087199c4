/*
 * LXZZ's round state, on the main camera: gamestart is on while the round runs, and OurPlayers
 * (the crowd leaders) is kept ordered by crowd size, smallest first, so the last entry leads.
 * An eliminated (destroyed) leader is null and comes first.
 */
using System.Linq;
using UnityEngine;

public class FSGlobal : MonoBehaviour
{
    public static bool gamestart;
    public GameObject[] OurPlayers;

    void Update()
    {
        OurPlayers = OurPlayers.OrderBy(p => p == null ? -1 : p.GetComponent<ControlScript>().NextSlot).ToArray();
    }
}
