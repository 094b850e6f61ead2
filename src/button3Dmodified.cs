/// <summary>
/// Works like button3D, but a press only counts when the static R11_Bridge.bridgeStatus equals this
/// button's bridgeString. A counted press flips that status between "out" and "in", then plays the
/// animation, shifts the button and line textures, plays actionSound on _Player and starts the
/// reset timer.
/// </summary>
[System.Serializable]
public class button3Dmodified : UnityEngine.MonoBehaviour {
    public UnityEngine.GameObject affectedGameObject;
    public UnityEngine.GameObject buttonGameObject;
    public UnityEngine.GameObject lineGameObject;
    public string animationToPlay;
    public bool once;
    public float offTimer;
    public bool playerActivates;
    public bool dynamicActivates;
    public UnityEngine.AudioClip actionSound;
    public string bridgeString;
    private bool didItPlay;
    private bool objectTagCheck;
    private UnityEngine.Vector2 TexOffset;
    private UnityEngine.Vector2 TexReset;
    private float startTime;
    private UnityEngine.GameObject player;
    public button3Dmodified() {
        this.playerActivates = true;
        this.dynamicActivates = true;
        this.TexOffset = new UnityEngine.Vector2(0, 0.5f);
        this.TexReset = new UnityEngine.Vector2(0, 0);
    }
    public virtual void Start() {
        // Found by exact name; its audio source plays the press sound, so a counted press needs
        // this object to exist.
        this.player = UnityEngine.GameObject.Find("_Player");
    }
    public virtual void OnTriggerEnter(UnityEngine.Collider collision) {
        if (this.playerActivates && collision.gameObject.tag == "Player") this.objectTagCheck = true;
        if (this.dynamicActivates && collision.gameObject.tag == "Dynamic") this.objectTagCheck = true;
        if (this.objectTagCheck) {
            this.objectTagCheck = false;
            // If two buttons use "out" and "in", each works only in its own state, so they must be
            // pressed in turn.
            if (!this.didItPlay && R11_Bridge.bridgeStatus == this.bridgeString) {
                // Any status other than "out" becomes "out", including an unusual value that
                // matched this button's bridgeString.
                if (R11_Bridge.bridgeStatus == "out") R11_Bridge.bridgeStatus = "in"; else R11_Bridge.bridgeStatus = "out";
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
        // The reset timing follows button3D: the reset fires on the first frame after offTimer has
        // passed since the press. Re-arming leaves bridgeStatus alone, so the next press still
        // needs a matching state.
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
