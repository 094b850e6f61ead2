/// <summary>
/// Lift trigger for objects tagged Player or Dynamic. On entry it applies a one-off world force
/// (xStart, yStart, zStart), and on every step they stay inside it applies (xContinue, yContinue,
/// zContinue).
/// </summary>
[System.Serializable]
public class ElevatorCustom : UnityEngine.MonoBehaviour {
    public int xStart;
    public int yStart;
    public int zStart;
    public int xContinue;
    public int yContinue;
    public int zContinue;
    /// <summary>
    /// The defaults give an upward push of 150 on entry and 100 while inside. The x and z fields
    /// start at zero.
    /// </summary>
    public ElevatorCustom() {
        this.yStart = 150;
        this.yContinue = 100;
    }
    public virtual void OnTriggerEnter(UnityEngine.Collider other) {
        if (other.collider.gameObject.tag == "Player" || other.collider.gameObject.tag == "Dynamic") other.transform.rigidbody.AddForce(this.xStart, this.yStart, this.zStart);
    }
    public virtual void OnTriggerStay(UnityEngine.Collider other) {
        if (other.collider.gameObject.tag == "Player" || other.collider.gameObject.tag == "Dynamic") other.transform.rigidbody.AddForce(this.xContinue, this.yContinue, this.zContinue);
    }
    public virtual void Main() {
    }
}
