[System.Serializable]
public class Elevator : UnityEngine.MonoBehaviour {
    public Elevator() {
    }
    public virtual void OnTriggerEnter(UnityEngine.Collider other) {
        // Entry gives a one-off upward force of 150 on players or dynamic objects; their rigidbody
        // must exist.
        if (((UnityEngine.Component)((UnityEngine.Component)other).collider).gameObject.tag == "Player" || ((UnityEngine.Component)((UnityEngine.Component)other).collider).gameObject.tag == "Dynamic") ((UnityEngine.Component)((UnityEngine.Component)other).transform).rigidbody.AddForce((float)0, (float)150, (float)0);
    }
    public virtual void OnTriggerStay(UnityEngine.Collider other) {
        // While inside, the push drops to 100 and repeats every physics step, so lighter objects
        // keep rising.
        if (((UnityEngine.Component)((UnityEngine.Component)other).collider).gameObject.tag == "Player" || ((UnityEngine.Component)((UnityEngine.Component)other).collider).gameObject.tag == "Dynamic") ((UnityEngine.Component)((UnityEngine.Component)other).transform).rigidbody.AddForce((float)0, (float)100, (float)0);
    }
    public virtual void Main() {
    }
}
