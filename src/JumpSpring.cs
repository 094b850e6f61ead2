/// <summary>
/// Whenever any collider enters the trigger, with no tag check, adds a one-off world force of
/// xForce, yForce, zForce (default 3000, 500, 500) to its rigidbody.
/// </summary>
[System.Serializable]
public class JumpSpring : UnityEngine.MonoBehaviour {
    public int xForce;
    public int yForce;
    public int zForce;
    public JumpSpring() {
        this.xForce = 3000;
        this.yForce = 500;
        this.zForce = 500;
    }
    public virtual void OnTriggerEnter(UnityEngine.Collider other) {
        other.transform.rigidbody.AddForce(this.xForce, this.yForce, this.zForce);
    }
    public virtual void Main() {
    }
}
