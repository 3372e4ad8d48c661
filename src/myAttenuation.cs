/*
 * Builds a 16 by 16 lookup texture once after Start and binds it to the shared material as
 * _LookupTexture, so every renderer using that material sees it, in the editor too.
 */
using UnityEngine;

[System.Serializable]
[ExecuteInEditMode]
public class myAttenuation : MonoBehaviour {

	public bool upToDate=true;

	// Use this for initialization
	public virtual void Start () {
		upToDate=false;
	
	}
	
	// Update is called once per frame
	public virtual void Update () {

		if(upToDate==false){
			upToDate=true;

			Texture2D texture = new Texture2D(16, 16);
			texture.filterMode=FilterMode.Bilinear;
			texture.wrapMode=TextureWrapMode.Clamp;
			
			this.renderer.sharedMaterial.SetTexture("_LookupTexture", texture);
			for (var y = 0; y < texture.height; y++) {
				for (var x = 0; x < texture.width; x++) {
					// Samples at texel centres: x=0 gives 0.03125 and a pixel alpha near 0.94,
					// while x=15 gives 0.96875 and near 0.001.
					var alpha = (x + 0.5f) / (texture.width);
					var attenuation = (y + 0.5f) / (texture.height);
					
					// PLAY WITH THIS LINE
					var pixel = new Color(0, 0, 0, (1.0f - alpha) * (1.0f - alpha));
					
					texture.SetPixel(x, y, pixel);
				}
			}
			texture.Apply();
		}
	
	}
    public virtual void Main (){
	}
}
