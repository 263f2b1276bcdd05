/*
 * Every frame this moves, rotates and grows its object by the set amounts. The amounts are per
 * frame, not per second, so the speed depends on the frame rate.
 */
using UnityEngine;

public class SimpleConstantTransform : MonoBehaviour {
    public Vector3 position = new Vector3(0.0f, 0.0f, 0.0f);
    public Vector3 rotation = new Vector3(0.0f, 0.0f, 0.0f);
    public Vector3 scale = new Vector3(0.0f, 0.0f, 0.0f);

    void Update() {
        Transform trans = transform;
        trans.Translate(position);
        trans.Rotate(rotation);
        trans.localScale = trans.localScale + scale;
    }
}
