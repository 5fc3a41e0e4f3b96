/*
 * While another collider stays in this trigger, pushes this body up with a force of 12 divided by
 * that collider's y scale, so a scale of 2 gives 6. Each collision posts an ice sound.
 */
using UnityEngine;

public class iceFLoating : MonoBehaviour {

    private Rigidbody2D Rig;
	// Use this for initialization
	void Awake () {
        Rig = gameObject.GetComponent<Rigidbody2D>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    private void OnTriggerStay2D(Collider2D Other)
    {
        float Fo = 1f / Other.gameObject.transform.localScale.y;
        Rig.AddForce(Vector2.up * Fo * 12f) ;
    }

    private void OnCollisionEnter2D(Collision2D coll)
    {
        Fabric.EventManager.Instance.PostEvent("Fx/Ice");
    }

 
}
