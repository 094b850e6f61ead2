/// <summary>
/// Keeps this object under shadowingObject on the ground. Each frame it copies the target's x and z
/// and takes y from a downward raycast hit, raised by 0.005.
/// </summary>
[System.Serializable]
public class ShadowLink : UnityEngine.MonoBehaviour {
    public UnityEngine.Transform shadowingObject;
    private int layerMask;
    public ShadowLink() {
        this.layerMask = 1024;
    }
    /// <summary>
    /// Start snaps to the target's full position before the first Update sets the ground height.
    /// </summary>
    public virtual void Start() {
        this.transform.position = new UnityEngine.Vector3(this.shadowingObject.transform.position.x, this.shadowingObject.transform.position.y, this.shadowingObject.transform.position.z);
    }
    public virtual void Update() {
        UnityEngine.RaycastHit hit = default(UnityEngine.RaycastHit);
        UnityEngine.Vector3 point = default(UnityEngine.Vector3);
        // If the ray misses, point keeps its zero default, so the object sits at y 0.005.
        if (UnityEngine.Physics.Raycast(this.shadowingObject.transform.position, -UnityEngine.Vector3.up, out hit, this.layerMask)) point = hit.point;
        this.transform.position = new UnityEngine.Vector3(this.shadowingObject.transform.position.x, point.y + 0.005f, this.shadowingObject.transform.position.z);
    }
    public virtual void Main() {
    }
}
