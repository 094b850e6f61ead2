/// <summary>
/// Sizes and places a battery counter icon from the screen DPI at start, then resets the static
/// BATPICKED count. Pickups raise that count. Each frame, Update swaps the icon to match counts 1
/// to 3, and on the third battery it plays DoorOpen on the object named DoorExit.
/// </summary>
[System.Serializable]
public class BatteryStatus : UnityEngine.MonoBehaviour {
    private UnityEngine.GUITexture gui;
    private UnityEngine.GameObject DoorExit;
    public UnityEngine.Texture2D B00;
    public UnityEngine.Texture2D B01;
    public UnityEngine.Texture2D B02;
    public UnityEngine.Texture2D B03;
    [System.NonSerialized]
    public static int BATPICKED;
    public virtual void Start() {
        this.gui = (UnityEngine.GUITexture)this.GetComponent("GUITexture");
        float textureScaler;
        // A DPI of 326 gives a scale of about 1.5, so the icon is about 191 by 96 pixels. An
        // unknown DPI of 0 falls back to a scale of 1.
        textureScaler = UnityEngine.Screen.dpi / 218;
        if (UnityEngine.Screen.dpi == 0) textureScaler = 1;
        UnityEngine.Rect inset = this.gui.pixelInset;
        inset.width = 128 * textureScaler;
        this.gui.pixelInset = inset;
        inset = this.gui.pixelInset;
        inset.height = 64 * textureScaler;
        this.gui.pixelInset = inset;
        float posWidth;
        // The x and y positions subtract the icon's own size plus a scaled margin (85 and 6) from
        // the screen size.
        posWidth = UnityEngine.Screen.width - this.gui.pixelInset.width - 85 * textureScaler;
        inset = this.gui.pixelInset;
        inset.x = posWidth;
        this.gui.pixelInset = inset;
        float posHeight;
        posHeight = UnityEngine.Screen.height - this.gui.pixelInset.height - 6 * textureScaler;
        inset = this.gui.pixelInset;
        inset.y = posHeight;
        this.gui.pixelInset = inset;
        this.DoorExit = UnityEngine.GameObject.Find("DoorExit");
        BATPICKED = 0;
    }
    public virtual void Update() {
        if (BATPICKED == 1) this.gui.texture = this.B01;
        if (BATPICKED == 2) this.gui.texture = this.B02;
        if (BATPICKED == 3) {
            this.gui.texture = this.B03;
            this.DoorExit.gameObject.animation.Play("DoorOpen");
            // Moving the count past 3 stops the door animation from being started again on every
            // frame. The icon stays at B03 because no branch matches 4.
            BATPICKED = 4;
        }
    }
    public virtual void Main() {
    }
}
