/*
 * Fades all child renderers of this object in and out, driven by the rail component on
 * parentGetParam. Start makes the renderers transparent. Update turns that rail's fade flags into
 * a direction, moves transparencyDuration at that rate per second, and destroys parentGetParam
 * once the value drops below zero.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class railTransparency : MonoBehaviour
{
    public float transparentDirection;
    public float transparencyDuration;
    private float transparencyDurationMax;
    public GameObject parentGetParam;
    public bool bInitialFadeIn;
    public Renderer[] allRenderers;

    public railTransparency () {
		transparencyDurationMax= 0.5f;
	}
	
	public virtual void Start () {
		transparentDirection= 1f;
		transparencyDuration= 0f;
		bInitialFadeIn= true;
		allRenderers= gameObject.GetComponentsInChildren<Renderer>();
		foreach ( Renderer j in allRenderers ) {
			var color1 = j.renderer.material.color;
			color1.a= 0f;
			j.renderer.material.color = color1;
		}
	}
	
	public virtual void Update() {
		if ( !parentGetParam ) {
			return;
		}
		
		rail railComponent = (rail) parentGetParam.GetComponent(typeof(rail));
		if ( !railComponent ) {
			return;
		}
		
		if ( railComponent.bFadeIn ) {
			railComponent.bFadeIn= false;
			transparencyDuration= 0f;
			transparentDirection= 1f;
		}
		
		// This check runs after the fade-in check, so a fade-out requested in the same frame wins.
		if ( railComponent.bFadeOut ) {
			railComponent.bFadeOut= false;
			transparencyDuration= transparencyDurationMax;
			transparentDirection= -0.5f;
		}
		
		if ( transparentDirection != 0 ) {
			transparencyDuration+= transparentDirection * Time.deltaTime;
			if ( transparencyDuration < 0 ) {
				Destroy(parentGetParam);
			} else if ( transparencyDuration > 1f ) {
				transparencyDuration= 1f;
				transparentDirection= 0;
				if ( bInitialFadeIn ) {
					bInitialFadeIn= false;
				}
			}
			
			foreach ( Renderer j in allRenderers ) {
				var color1 = j.renderer.material.color;
				// Alpha is the duration divided by 0.5, so fade-in reaches 1 after half a second
				// and 2 at the clamp; fade-out starts at alpha 1 and takes one second to reach 0.
				color1.a= transparencyDuration / transparencyDurationMax;
				j.renderer.material.color = color1;
			}
		}
	}

    public virtual void Main() { }
}
