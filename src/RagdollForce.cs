using UnityEngine;

public class RagdollForce : MonoBehaviour {

    public Vector3 startingVelocity = Vector3.zero;

    // Use this for initialization
    void Start () {
        // The list includes this object's own Rigidbody, and every body gets the same velocity
        // once.
        Rigidbody[] rbs = gameObject.GetComponentsInChildren<Rigidbody>();
        foreach (Rigidbody rb in rbs)
        {
            rb.velocity = startingVelocity;
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
