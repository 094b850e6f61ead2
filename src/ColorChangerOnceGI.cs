/// <summary>
/// Runs once at start. It casts a ray straight down up to 100 units against mask 256, samples the
/// hit surface's main texture at the hit UV with bilinear filtering, and sets that colour as this
/// renderer's emission.
/// </summary>
[System.Serializable]
public class ColorChangerOnceGI : UnityEngine.MonoBehaviour {
    private UnityEngine.Texture2D TextureMap;
    public virtual void Start() {
        UnityEngine.RaycastHit hit = default(UnityEngine.RaycastHit);
        int mask = 256;
        var didHit = UnityEngine.Physics.Raycast(transform.position, UnityEngine.Vector3.down, out hit, 100, mask);
        // When nothing is hit, the emission colour is left as it was.
        if (didHit) {
            TextureMap = (UnityEngine.Texture2D)hit.transform.renderer.material.GetTexture("_MainTex");
            UnityEngine.Vector2 texCoord = hit.textureCoord;
            var col = TextureMap.GetPixelBilinear(texCoord.x, texCoord.y);
            renderer.material.SetColor("_Emission", col);
        }
    }
    public virtual void Main() {
    }
}
