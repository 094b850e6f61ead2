/// <summary>
/// Plays this object's audio source on collisions whose relative speed is above threshold (default
/// 10). Each play gets a random pitch between 0.8 and 1.2 and a volume of speed divided by 10.
/// </summary>
[System.Serializable]
public class Sound_Collision : UnityEngine.MonoBehaviour {
    public int threshold;
    public UnityEngine.AudioClip bump;
    public Sound_Collision() {
        this.threshold = 10;
    }
    public virtual void OnCollisionEnter(UnityEngine.Collision col) {
        if (!(col.relativeVelocity.magnitude <= this.threshold) && this.audio) {
            this.audio.pitch = UnityEngine.Random.Range(0.8f, 1.2f);
            // At the default threshold, every collision that plays gives a value above 1; a speed
            // of 15, for example, gives 1.5.
            this.audio.volume = col.relativeVelocity.magnitude / 10;
            this.audio.Play();
        }
    }
    public virtual void Main() {
        this.audio.clip = this.bump;
    }
}
