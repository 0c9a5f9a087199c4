/*
 * Checks every 0.5 s, starting from each enable, whether this particle system or any child system
 * is still alive. Once none is, the object is deactivated if OnlyDeactivate is set, and destroyed
 * otherwise.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoDestructShuriken : MonoBehaviour {
    public bool OnlyDeactivate;

	void OnEnable()
	{
		StartCoroutine("CheckIfAlive");
	}

    IEnumerator CheckIfAlive () 
	{
		while(true) {
            yield return new WaitForSeconds(0.5f);
            if (GetComponent<ParticleSystem>().IsAlive(true) == false)
            {
                break;
            }
        }
        if(OnlyDeactivate) {
			gameObject.SetActive(false);
		}
        else {
			GameObject.Destroy(gameObject);
        }
	}
}
