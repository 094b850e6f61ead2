/// <summary>
/// When a Player-tagged collider enters, destroys this object, sets the static trophy flag to 1 for
/// TrophyStatus to act on, and plays the pick clip at this position.
/// </summary>
[System.Serializable]
public class TrophyPick : UnityEngine.MonoBehaviour {
    public UnityEngine.AudioClip pick;
    public virtual void OnTriggerEnter(UnityEngine.Collider collision) {
        if (collision.gameObject.tag == "Player") {
            UnityEngine.Object.Destroy(this.gameObject);
            TrophyStatus.TRPICKED = 1;
            UnityEngine.AudioSource.PlayClipAtPoint(this.pick, this.transform.position);
        }
    }
    public virtual void Main() {
        this.audio.clip = this.pick;
    }
}
