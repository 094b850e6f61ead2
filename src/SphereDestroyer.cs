/// <summary>
/// Destroys any object that enters this trigger unless it is tagged Player, so Dynamic and untagged
/// objects alike are removed.
/// </summary>
[System.Serializable]
public class SphereDestroyer : UnityEngine.MonoBehaviour {
    public virtual void OnTriggerEnter(UnityEngine.Collider collision) {
        if (collision.gameObject.tag != "Player") UnityEngine.Object.Destroy(collision.gameObject);
    }
    public virtual void Main() {
    }
}
