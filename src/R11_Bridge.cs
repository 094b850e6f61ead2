using UnityEngine;

/// <summary>
/// Status is static, so every bridge shares it across instances and scenes.
/// </summary>
[System.Serializable]
public class R11_Bridge : MonoBehaviour {
	
	//0 // out(out) //1 // in
	public static string bridgeStatus = "out";
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
}
