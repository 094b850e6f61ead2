[System.Serializable]
public class KillBullet : UnityEngine.MonoBehaviour {
    public float TAge;
    public float bSize;
    public KillBullet() {
        this.bSize = 1;
    }
    public virtual void Awake() {
        // Bullets are always removed 10 seconds after spawning.
        UnityEngine.Object.Destroy(this.gameObject, 10);
    }
    public virtual void Update() {
        this.TAge = this.TAge + UnityEngine.Time.deltaTime;
        // After 8 seconds, shrinks by bSize per second. A unit-scale bullet with bSize 1 reaches
        // zero around 9 seconds.
        if (this.TAge > 8) this.transform.localScale = this.transform.localScale - new UnityEngine.Vector3(this.bSize * UnityEngine.Time.deltaTime, this.bSize * UnityEngine.Time.deltaTime, this.bSize * UnityEngine.Time.deltaTime);
    }
    public virtual void Main() {
    }
}
