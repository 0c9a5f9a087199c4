using UnityEngine;
using DG.Tweening;

public class Fadeout : MonoBehaviour {

	    private SpriteRenderer sp;
	// Use this for initialization
	void Start () {

		

        sp = GetComponent<SpriteRenderer>();
        sp.DOKill();
		sp.DOFade(0,1);
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
