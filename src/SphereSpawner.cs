/// <summary>
/// Starting at once and then every spawnDelay seconds (default 2), clones sphereObject at this
/// position. Each clone is pushed along this object's right axis with a random strength from -400
/// to 400.
/// </summary>
[System.Serializable]
public class SphereSpawner : UnityEngine.MonoBehaviour {
    public UnityEngine.Transform sphereObject;
    public float spawnDelay;
    public SphereSpawner() {
        this.spawnDelay = 2;
    }
    public virtual void Start() {
        // The delay is read only here, so changing spawnDelay later does not change the repeat
        // rate.
        InvokeRepeating("SpawnSphere", 0, this.spawnDelay);
    }
    public virtual void SpawnSphere() {
        UnityEngine.Transform spawnSphere = (UnityEngine.Transform)UnityEngine.Object.Instantiate(this.sphereObject, this.transform.position, UnityEngine.Quaternion.identity);
        spawnSphere.rigidbody.AddForce(this.transform.right * 400 * UnityEngine.Random.Range(-1f, 1f));
    }
    public virtual void Main() {
    }
}
