/*
 * Keeps the camera following and looking at target after all Updates have run. Normally it eases
 * toward target plus the starting offset. When the static depl is non-zero, the camera is placed
 * at depl + savposition for one frame, and depl is then cleared.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class testCamera : MonoBehaviour
{
    public float damping;
    public Vector3 offset;
    public GameObject target;
    [System.NonSerialized]
    public static Vector3 depl;
    public Vector3 savposition;
    public Vector3 save;

    public testCamera () {
		damping=1f;
	}

    public virtual void Start () {
		offset = transform.position - target.transform.position;
		depl= Vector3.zero;
		save= Vector3.zero;
	}
	
	public virtual void LateUpdate() {
		Vector3 pos;
		pos= new Vector3(0f, 0f, 0f);
		if ( depl != Vector3.zero ) {
			transform.position = depl + savposition;
			depl= Vector3.zero;
		} else {
			pos= target.transform.position + offset;
			// The lerp factor is deltaTime * damping; with damping 1 at 0.02 s per frame, the
			// camera covers 2% of the gap each frame.
			savposition = Vector3.Lerp(transform.position, pos, Time.deltaTime * damping);
			transform.position = savposition;
			savposition= pos - transform.position;
		}
		
		transform.LookAt(target.transform.position);
	}

    public virtual void Main() { }
}
