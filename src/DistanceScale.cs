[System.Serializable]
public class DistanceScale : UnityEngine.MonoBehaviour {
    private float distance;
    private UnityEngine.Vector3 startingScale;
    public DistanceScale() {
    }
    public virtual void Start() => startingScale = ((UnityEngine.Component)this).transform.localScale;
    public virtual void Update() {
        // Distance runs from the main camera to this object; a scene without a camera tagged
        // MainCamera has no main camera to read.
        float b = UnityEngine.Vector3.Distance(((UnityEngine.Component)UnityEngine.Camera.main).transform.position, ((UnityEngine.Component)this).transform.position);
        // Scale shrinks linearly inside five units and freezes beyond it; at distance 2.5 the
        // object is half its starting size.
        if (!(b >= 5)) ((UnityEngine.Component)this).transform.localScale = startingScale * b / (float)5;
    }
    public virtual void Main() {
    }
}
