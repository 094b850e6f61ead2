/// <summary>
/// Shrinks the object in proportion to its distance from the main camera when that distance is
/// under 5 units; the scale captured in Start is the full-size reference.
/// </summary>
[System.Serializable]
public class DistanceScale : UnityEngine.MonoBehaviour {
    private float distance;
    private UnityEngine.Vector3 startingScale;
    public virtual void Start() => startingScale = this.transform.localScale;
    public virtual void Update() {
        float cameraDistance = UnityEngine.Vector3.Distance(UnityEngine.Camera.main.transform.position, this.transform.position);
        // For example, a distance of 2.5 gives half the starting scale; at 5 or more, the last
        // scale set stays.
        if (!(cameraDistance >= 5)) this.transform.localScale = startingScale * cameraDistance / 5;
    }
    public virtual void Main() {
    }
}
