/// <summary>
/// Pressure button. A Player or Dynamic collider entering, each allowed by its flag, plays
/// animationToPlay on affectedGameObject. It also shifts the main texture offset of the first
/// material on the button and the line by half vertically, plays actionSound through the _Player
/// object's audio source, and records the time. Update later restores the textures and re-arms the
/// button once offTimer has passed, unless once is set, in which case it stays pressed.
/// </summary>
[System.Serializable]
public class button3D : UnityEngine.MonoBehaviour {
    public UnityEngine.GameObject affectedGameObject;
    public UnityEngine.GameObject buttonGameObject;
    public UnityEngine.GameObject lineGameObject;
    public string animationToPlay;
    public bool once;
    public float offTimer;
    public bool playerActivates;
    public bool dynamicActivates;
    public UnityEngine.AudioClip actionSound;
    private bool didItPlay;
    private bool objectTagCheck;
    private UnityEngine.Vector2 TexOffset;
    private UnityEngine.Vector2 TexReset;
    private float startTime;
    private UnityEngine.GameObject player;
    public button3D() {
        this.playerActivates = true;
        this.dynamicActivates = true;
        this.TexOffset = new UnityEngine.Vector2(0, 0.5f);
        this.TexReset = new UnityEngine.Vector2(0, 0);
    }
    public virtual void Start() {
        // Found by exact name, not by tag. The press uses its audio source, so a press needs this
        // object to exist.
        this.player = UnityEngine.GameObject.Find("_Player");
    }
    public virtual void OnTriggerEnter(UnityEngine.Collider collision) {
        if (this.playerActivates && collision.gameObject.tag == "Player") this.objectTagCheck = true;
        if (this.dynamicActivates && collision.gameObject.tag == "Dynamic") this.objectTagCheck = true;
        if (this.objectTagCheck) {
            this.objectTagCheck = false;
            // While didItPlay is true, further entries are ignored, so the animation does not
            // restart during a press.
            if (!this.didItPlay) {
                this.affectedGameObject.gameObject.animation.Play(this.animationToPlay);
                this.buttonGameObject.renderer.materials[0].SetTextureOffset("_MainTex", this.TexOffset);
                this.lineGameObject.renderer.materials[0].SetTextureOffset("_MainTex", this.TexOffset);
                this.player.audio.clip = this.actionSound;
                this.player.audio.Play();
                this.startTime = UnityEngine.Time.time;
                this.didItPlay = true;
            }
        }
    }
    public virtual void Update() {
        // With offTimer 2 and a press at time 10, the reset happens on the first frame after time
        // 12. Because didItPlay starts false, nothing happens here before the first press.
        if (!(UnityEngine.Time.time - this.startTime <= this.offTimer) && !this.once && this.didItPlay) {
            this.buttonGameObject.renderer.materials[0].SetTextureOffset("_MainTex", this.TexReset);
            this.lineGameObject.renderer.materials[0].SetTextureOffset("_MainTex", this.TexReset);
            this.didItPlay = false;
        }
    }
    public virtual void Main() {
        this.audio.clip = this.actionSound;
    }
}
