[System.Serializable]
public class KillBulletHard : UnityEngine.MonoBehaviour {
    public float TAge;
    public float bSize;
    public KillBulletHard() {
        this.bSize = 1;
    }
    public virtual void Awake() {
        // Bullets are always removed 10 seconds after spawning.
        UnityEngine.Object.Destroy(this.gameObject, 10);
    }
    public virtual void Update() {
        this.TAge = this.TAge + UnityEngine.Time.deltaTime;
        // After 8 seconds, shrinks by bSize per second. A unit-scale bullet with bSize 1 reaches
        // zero around 9 seconds and stays there.
        if (this.TAge > 8) this.transform.localScale = UnityEngine.Vector3.Max(this.transform.localScale - new UnityEngine.Vector3(this.bSize * UnityEngine.Time.deltaTime, this.bSize * UnityEngine.Time.deltaTime, this.bSize * UnityEngine.Time.deltaTime), UnityEngine.Vector3.zero);
    }
    public virtual void Main() {
    }
}
