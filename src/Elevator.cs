/// <summary>
/// Pushes objects tagged Player or Dynamic upward through their rigidbody while they are inside
/// this trigger.
/// </summary>
[System.Serializable]
public class Elevator : UnityEngine.MonoBehaviour {
    public virtual void OnTriggerEnter(UnityEngine.Collider other) {
        // The upward push is 150 on entry.
        if (other.collider.gameObject.tag == "Player" || other.collider.gameObject.tag == "Dynamic") other.transform.rigidbody.AddForce(0, 150, 0);
    }
    public virtual void OnTriggerStay(UnityEngine.Collider other) {
        // A push of 100 is applied on each call while the object stays inside.
        if (other.collider.gameObject.tag == "Player" || other.collider.gameObject.tag == "Dynamic") other.transform.rigidbody.AddForce(0, 100, 0);
    }
    public virtual void Main() {
    }
}
