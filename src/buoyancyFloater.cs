/// <summary>
/// On each physics step, pushes against gravity at the offset buoyancy point. The push grows the
/// lower that point sits relative to waterLevel plus floatHeight, and the current vertical speed
/// times bounceDamp is taken off it.
/// </summary>
[System.Serializable]
public class buoyancyFloater : UnityEngine.MonoBehaviour {
    public float waterLevel;
    public float floatHeight;
    public UnityEngine.Vector3 buoyancyCentreOffset;
    public float bounceDamp;
    public virtual void FixedUpdate() {
        UnityEngine.Vector3 actionPoint = this.transform.position + this.transform.TransformDirection(this.buoyancyCentreOffset);
        // With waterLevel 0 and floatHeight 2, a point at y 1 gives a factor of 0.5. At y 2 or
        // higher the factor is 0 or less, and no force is added.
        float forceFactor = 1 - (actionPoint.y - this.waterLevel) / this.floatHeight;
        if (!(forceFactor <= 0)) {
            UnityEngine.Vector3 uplift = -UnityEngine.Physics.gravity * (forceFactor - this.rigidbody.velocity.y * this.bounceDamp);
            this.rigidbody.AddForceAtPosition(uplift, actionPoint);
        }
    }
    public virtual void Main() {
    }
}
