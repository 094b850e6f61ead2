/// <summary>
/// Applies the world force (pushX, pushY, pushZ), default (200, 0, 0), to Dynamic-tagged objects on
/// entry and on every step they stay inside. Player-tagged objects get no push.
/// </summary>
[System.Serializable]
public class Push : UnityEngine.MonoBehaviour {
    public float pushX;
    public float pushY;
    public float pushZ;
    public Push() {
        this.pushX = 200;
    }
    public virtual void OnTriggerEnter(UnityEngine.Collider other) {
        if (other.collider.gameObject.tag == "Dynamic") other.transform.rigidbody.AddForce(this.pushX, this.pushY, this.pushZ);
    }
    public virtual void OnTriggerStay(UnityEngine.Collider other) {
        if (other.collider.gameObject.tag == "Dynamic") other.transform.rigidbody.AddForce(this.pushX, this.pushY, this.pushZ);
    }
    public virtual void Main() {
    }
}
