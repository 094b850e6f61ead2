/// <summary>
/// On collision, adds an upward world force of 5000 to the other object's rigidbody unless that
/// object is tagged Dynamic.
/// </summary>
[System.Serializable]
public class SphereJump : UnityEngine.MonoBehaviour {
    public virtual void OnCollisionEnter(UnityEngine.Collision other) {
        if (other.collider.gameObject.tag != "Dynamic") other.transform.rigidbody.AddForce(0, 5000, 0);
    }
    public virtual void Main() {
    }
}
