using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class rotateBonus : MonoBehaviour
{
    public virtual void Start () {}
	
// Update is called once per frame
	public virtual void Update() {
		// The added degrees per second are 10, 20 and 30 on x, y and z.
		transform.Rotate(Time.deltaTime * 10, Time.deltaTime * 20, Time.deltaTime * 30);
	}

    public virtual void Main() { }
}
