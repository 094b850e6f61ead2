/// <summary>
/// Adds a constant upward world force of floatForce (default 50) to this rigidbody on every physics
/// step.
/// </summary>
[System.Serializable]
public class Floater : UnityEngine.MonoBehaviour {
    public int floatForce;
    public Floater() {
        this.floatForce = 50;
    }
    public virtual void FixedUpdate() {
        this.transform.rigidbody.AddForce(0, this.floatForce, 0);
    }
    public virtual void Main() {
    }
}
