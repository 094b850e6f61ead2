using UnityEngine;

/// <summary>
/// Each frame, sets this object's emission to the ground texture colour below it.
/// </summary>
public class ColorChangerObjectsGI_everyFrame : MonoBehaviour {
	
	// for more notes, see other other colorer script
	
	private Texture2D TextureMap;
	

	public void Update () {
	
		//we want a custom layermask
		//unity has a problem with "custom layers"
		// to fix it, set an int, and then make that int a same value as the layer number
		RaycastHit hit = new RaycastHit();
		var layerMask = 1 << 8;
		if(Physics.Raycast(transform.position, Vector3.down, out hit, 100, layerMask))
		{
			TextureMap = (Texture2D)hit.transform.renderer.material.GetTexture("_MainTex");
			// textureCoord is filled only for MeshCollider hits, and GetPixelBilinear needs a
			// readable texture.
			Vector2 pos = hit.textureCoord;
			Color baseColor = TextureMap.GetPixelBilinear(pos.x, pos.y);
			renderer.material.SetColor("_Emission", baseColor);
		}
	}
}
