/// <summary>
/// Switches visibility among up to three renderer objects by distance to the Player-tagged object.
/// Start fills in defaults, hides lod1 and lod2, then waits a random delay before setting begin.
/// After that, FixedUpdate starts one DistanceCheck at a time, guarded by onGoingCheck. Each check
/// sets the renderers, then waits spreadOverSeconds before the flag lets the next check start.
/// </summary>
[System.Serializable, UnityEngine.AddComponentMenu("Mesh/LOD")]
public class Lod : UnityEngine.MonoBehaviour {
    private UnityEngine.GameObject player;
    public UnityEngine.GameObject lod0;
    public UnityEngine.GameObject lod1;
    public UnityEngine.GameObject lod2;
    public bool cullMesh;
    public float spreadOverSeconds;
    public float maxDistance;
    private float distance;
    private bool onGoingCheck;
    private bool begin;
    public Lod() {
        this.spreadOverSeconds = 5;
        this.maxDistance = 100;
    }
    public virtual System.Collections.IEnumerator Start() {
        this.player = UnityEngine.GameObject.FindWithTag("Player");
        // When lod0 is not assigned, this object itself is the near level. A MeshRenderer is added
        // to any level that lacks a renderer, so the later enabled toggles have a target.
        if (!lod0) this.lod0 = this.gameObject;
        if (this.lod0.renderer == null) this.lod0.AddComponent("MeshRenderer");
        if (lod1 && this.lod1.renderer == null) this.lod1.AddComponent("MeshRenderer");
        if (lod1) this.lod1.renderer.enabled = false;
        if (lod2 && this.lod2.renderer == null) this.lod2.AddComponent("MeshRenderer");
        if (lod2) this.lod2.renderer.enabled = false;
        // The random wait, between 0 and spreadOverSeconds, shifts when each instance's checks
        // begin.
        yield return new UnityEngine.WaitForSeconds(UnityEngine.Random.Range(0, this.spreadOverSeconds));
        this.begin = true;
    }
    public virtual void FixedUpdate() {
        // The check also needs a Player-tagged object to have been found at start; without one, no
        // check ever runs.
        if (this.player && !onGoingCheck && this.begin) {
            onGoingCheck = true;
            StartCoroutine_Auto(DistanceCheck());
        }
    }
    public virtual System.Collections.IEnumerator DistanceCheck() {
        // Without lod1 nothing is switched and the flag clears at once, so a new check starts on
        // every physics step.
        if (this.lod1) {
            this.distance = UnityEngine.Vector3.Distance(this.player.transform.position, this.transform.position);
            // With the default maxDistance of 100, the bands are: under 33.3 shows lod0, above
            // 33.3 shows lod1, above 66.7 shows lod2 if present, and above 100 shows nothing if
            // cullMesh is set. Later blocks override earlier ones, so at distance 80 lod2 wins. At
            // exactly 33.3 neither of the first two blocks runs, and the previous state stays.
            if (!(this.distance >= this.maxDistance / 3)) {
                this.lod0.renderer.enabled = true;
                this.lod1.renderer.enabled = false;
                if (this.lod2) this.lod2.renderer.enabled = false;
            }
            if (!(this.distance <= this.maxDistance / 3)) {
                this.lod0.renderer.enabled = false;
                this.lod1.renderer.enabled = true;
                if (this.lod2) this.lod2.renderer.enabled = false;
            }
            if (!(this.distance <= this.maxDistance / 3 * 2) && this.lod2) {
                this.lod0.renderer.enabled = false;
                this.lod1.renderer.enabled = false;
                this.lod2.renderer.enabled = true;
            }
            // Without cullMesh, the farthest level present stays visible at any distance.
            if (!(this.distance <= this.maxDistance) && cullMesh) {
                this.lod0.renderer.enabled = false;
                this.lod1.renderer.enabled = false;
                if (this.lod2) this.lod2.renderer.enabled = false;
            }
            UnityEngine.Debug.Log("LodTestTime: " + UnityEngine.Time.time + "distance: " + this.distance);
            // Keeping onGoingCheck true during this wait is what spaces the checks
            // spreadOverSeconds apart.
            yield return new UnityEngine.WaitForSeconds(this.spreadOverSeconds);
        }
        this.onGoingCheck = false;
    }
    public virtual void Main() {
    }
}
