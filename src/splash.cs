/*
 * Fades a splash screen in from black. percentBlack falls from 1 to 0 over 5.5 seconds and sets
 * the black quad's alpha, while the earth object moves, grows and turns toward its end pose. When
 * it reaches zero, the loading message is shown, mainMenu is loaded and Update stops.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class splash : MonoBehaviour
{
    public bool bLoadLevel;
    public float timeRef;
    public GameObject GOQuadBlack;
    public GameObject PleaseWaitLoading;
    public float percentBlack;
    public float oldPercentBlack;
    public bool bExit;
    public Quaternion rotationFrom;
    public Quaternion rotationTo;
    public GameObject earth;

    public virtual void Start () {
		timeRef= 3f;
		percentBlack= oldPercentBlack= 1f;
		bLoadLevel= false;
		bExit= false;
		rotationFrom= Quaternion.identity;
		rotationTo= Quaternion.identity;
		rotationFrom.eulerAngles= new Vector3(-34f, -30f, 0f);
		rotationTo.eulerAngles= new Vector3(29f, 0f, 0f);
		PleaseWaitLoading.SetActive(false);
	}
	
	public virtual void Update() {
		if ( bExit ) {
			return;
		}
		
		if ( !bLoadLevel ) {
			if ( percentBlack == 0 ) {
				timeRef-= Time.deltaTime;
				if ( timeRef < 0 ) {
					bLoadLevel= true;
				}
			} else {
				percentBlack-= Time.deltaTime / 5.5f;
				if ( percentBlack <= 0 ) {
					percentBlack= 0;
					PleaseWaitLoading.SetActive(true);
					Application.LoadLevel("mainMenu");
					bExit= true;
				}
			}
			
			// The material color is rewritten only when percentBlack has changed.
			if ( oldPercentBlack != percentBlack ) {
				oldPercentBlack= percentBlack;
				GOQuadBlack.renderer.material.color = new Color(0f, 0f, 0f, percentBlack);
			}
		}
		
		// All three poses use 1 - percentBlack; at a percentBlack of 0.5 the earth sits at y -7.8
		// with a scale of 1.
		earth.transform.position = Vector3.Lerp(new Vector3(0.1f, -14.5f, 0f), new Vector3(0.1f, -1.1f, 0), 1f - percentBlack);
		earth.transform.localScale = Vector3.Lerp(new Vector3(0f, 0f, 0f), new Vector3(2f, 2f, 2f), 1f - percentBlack);
		earth.transform.rotation = Quaternion.Slerp(rotationFrom, rotationTo, 1f - percentBlack);
	}

    public virtual void Main() { }
}
