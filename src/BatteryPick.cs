/// <summary>
/// Pickup trigger: when a Player-tagged collider enters, it plays the pick clip at this position,
/// destroys the parent object and adds one to the static battery count that BatteryStatus reads
/// each frame.
/// </summary>
[System.Serializable]
public class BatteryPick : UnityEngine.MonoBehaviour {
    public UnityEngine.AudioClip pick;
    private UnityEngine.GameObject Gun;
    public virtual void OnTriggerEnter(UnityEngine.Collider collision) {
        if (collision.gameObject.tag == "Player") {
            UnityEngine.AudioSource.PlayClipAtPoint(this.pick, this.transform.position);
            UnityEngine.Object.Destroy(this.transform.parent.gameObject);
            BatteryStatus.BATPICKED++;
        }
    }
    public virtual void Main() {
        this.audio.clip = this.pick;
        this.Gun = UnityEngine.GameObject.Find("Gun");
    }
}
