/// <summary>
/// Trigger that plays the animation Anim on GO when a collider tagged Player or Dynamic enters;
/// each tag is allowed by its own flag, and both are on by default. With Once set, didItPlay stays
/// true after the first play, so later entries do nothing. Otherwise it is cleared straight away
/// and every qualifying entry plays the animation again.
/// </summary>
[System.Serializable]
public class PlayAnimation : UnityEngine.MonoBehaviour {
    public UnityEngine.GameObject GO;
    public string Anim;
    public bool Once;
    public bool playerActivates;
    public bool dynamicActivates;
    private bool didItPlay;
    private bool objectTagCheck;
    public PlayAnimation() {
        this.playerActivates = true;
        this.dynamicActivates = true;
    }
    public virtual void OnTriggerEnter(UnityEngine.Collider collision) {
        if (this.playerActivates && collision.gameObject.tag == "Player") this.objectTagCheck = true;
        if (this.dynamicActivates && collision.gameObject.tag == "Dynamic") this.objectTagCheck = true;
        if (this.objectTagCheck) {
            // Cleared so that the next entry is judged only on its own tag.
            this.objectTagCheck = false;
            if (!this.didItPlay) {
                this.GO.gameObject.animation.Play(this.Anim);
                this.didItPlay = true;
            }
            if (!this.Once) this.didItPlay = false;
        }
    }
    public virtual void Main() {
    }
}
