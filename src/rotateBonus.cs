using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class rotateBonus : MonoBehaviour
{
    public virtual void Start () {}
	
// Update is called once per frame
	public virtual void Update() {
		// localRotation.x is a quaternion component, not an angle; the added degrees per second
		// are 10, 20 and 30 on x, y and z.
		transform.Rotate(transform.localRotation.x + (Time.deltaTime * 10), transform.localRotation.x + (Time.deltaTime * 20), transform.localRotation.x + (Time.deltaTime * 30));
	}

    public virtual void Main() { }
}
