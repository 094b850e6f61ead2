/// <summary>
/// Sizes and places a 64 by 64 trophy icon from the screen DPI at start and resets the static
/// trophy flag. TrophyPick sets the flag to 1. The next Update then swaps the icon to T01 and moves
/// the flag to 2, so the swap happens only once.
/// </summary>
[System.Serializable]
public class TrophyStatus : UnityEngine.MonoBehaviour {
    private UnityEngine.GUITexture gui;
    public UnityEngine.Texture2D T00;
    public UnityEngine.Texture2D T01;
    [System.NonSerialized]
    public static int TRPICKED;
    public virtual void Start() {
        this.gui = (UnityEngine.GUITexture)this.GetComponent("GUITexture");
        float textureScaler;
        // A DPI of 326 gives a scale of about 1.5, which makes an icon of about 96 pixels with
        // margins of about 15. An unknown DPI of 0 falls back to a scale of 1.
        textureScaler = UnityEngine.Screen.dpi / 218;
        if (UnityEngine.Screen.dpi == 0) textureScaler = 1;
        UnityEngine.Rect inset = this.gui.pixelInset;
        inset.width = 64 * textureScaler;
        this.gui.pixelInset = inset;
        inset = this.gui.pixelInset;
        inset.height = 64 * textureScaler;
        this.gui.pixelInset = inset;
        float posWidth;
        posWidth = UnityEngine.Screen.width - this.gui.pixelInset.width - 10 * textureScaler;
        inset = this.gui.pixelInset;
        inset.x = posWidth;
        this.gui.pixelInset = inset;
        float posHeight;
        posHeight = UnityEngine.Screen.height - this.gui.pixelInset.height - 10 * textureScaler;
        inset = this.gui.pixelInset;
        inset.y = posHeight;
        this.gui.pixelInset = inset;
        // The flag is static, so it is reset here for each new level load.
        TRPICKED = 0;
    }
    public virtual void Update() {
        if (TRPICKED == 1) {
            this.gui.texture = this.T01;
            TRPICKED = 2;
        }
    }
    public virtual void Main() {
    }
}
