/// <summary>
/// Fixed-value lift trigger for Player or Dynamic objects: an upward force of 150 on entry, then
/// (0, 100, 15) on each step they stay.
/// </summary>
[System.Serializable]
public class ElevatorZ : UnityEngine.MonoBehaviour {
    public virtual void OnTriggerEnter(UnityEngine.Collider other) {
        if (other.collider.gameObject.tag == "Player" || other.collider.gameObject.tag == "Dynamic") other.transform.rigidbody.AddForce(0, 150, 0);
    }
    public virtual void OnTriggerStay(UnityEngine.Collider other) {
        // The 15 on world z moves riders along that axis while they are lifted.
        if (other.collider.gameObject.tag == "Player" || other.collider.gameObject.tag == "Dynamic") other.transform.rigidbody.AddForce(0, 100, 15);
    }
    public virtual void Main() {
    }
}
