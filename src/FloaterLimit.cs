/// <summary>
/// Adds the upward floatForce (default 50) on each physics step, but only while this object's world
/// y is below floatheight (default 5). At that height or above, no force is added.
/// </summary>
[System.Serializable]
public class FloaterLimit : UnityEngine.MonoBehaviour {
    public int floatForce;
    public int floatheight;
    public FloaterLimit() {
        this.floatForce = 50;
        this.floatheight = 5;
    }
    public virtual void FixedUpdate() {
        if (!(this.transform.position.y >= this.floatheight)) this.transform.rigidbody.AddForce(0, this.floatForce, 0);
    }
    public virtual void Main() {
    }
}
