/// <summary>
/// Draws an image button at a fixed pixel rect on each GUI pass. Each click spawns a bullet at the
/// object named Gun, gives it a name from a running static counter, pushes it along this object's
/// forward axis and plays the shot clip.
/// </summary>
[System.Serializable]
public class ButtonShoot : UnityEngine.MonoBehaviour {
    public UnityEngine.Transform bulletPrefab;
    public UnityEngine.Texture button1;
    [System.NonSerialized]
    public static int bulletNumber;
    public UnityEngine.GUISkin mySkin;
    public UnityEngine.AudioClip shot;
    public virtual void OnGUI() {
        UnityEngine.GUI.skin = this.mySkin;
        if (UnityEngine.GUI.Button(new UnityEngine.Rect(660, 200, 120, 120), this.button1)) {
            UnityEngine.Transform fireBullet = (UnityEngine.Transform)UnityEngine.Object.Instantiate(this.bulletPrefab, UnityEngine.GameObject.Find("Gun").transform.position, UnityEngine.Quaternion.identity);
            bulletNumber++;
            // The counter is static and not reset in this code, so the names run Blt1, Blt2 and so
            // on across all instances.
            fireBullet.name = "Blt" + bulletNumber;
            fireBullet.rigidbody.AddForce(this.transform.forward * 1000);
            this.audio.clip = this.shot;
            this.audio.Play();
        }
    }
    public virtual void Main() {
    }
}
