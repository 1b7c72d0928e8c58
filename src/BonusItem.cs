/*
 * Forwards a ball entering this cell to the parent BonusGame, telling it whether the ball came
 * from the left.
 */
using UnityEngine;

public class BonusItem : MonoBehaviour {

	void Start () {
	
	}

	void Update () 
	{
	
	}

	void OnTriggerEnter(Collider col)
    {
        // Mathf.Sign returns -1 only for a negative difference, so "left" means the ball's x is
        // below the cell's x.
        if(!Setting.shootEnded && col.name =="Ball")
		  StartCoroutine(transform.parent.GetComponent<BonusGame>().Triggered(gameObject, Mathf.Sign(col.transform.position.x - transform.position.x) == -1, col.transform.position)); 
    }
}
