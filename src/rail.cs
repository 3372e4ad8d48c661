/*
 * Holds a rail's direction flags and mesh plus two one-shot fade requests, which Start clears and
 * railTransparency reads and resets.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class rail : MonoBehaviour
{
    public bool bUp;
    public bool bDown;
    public bool bRight;
    public bool bLeft;
    public Mesh mesh;
    public bool bFadeOut;
    public bool bFadeIn;

    public virtual void Start () {
		bFadeOut= false;
		bFadeIn= false;
	}
	
// Update is called once per frame
	public virtual void Update() {
		
	}

    public virtual void Main() { }
}
