/*
 * Lays a tube mesh from this object to target when the scene starts. BuildTunnel makes a separate
 * object carrying a TubeRenderer, sizes the segment count from the distance, stretches the
 * material's textures to match and places vertices evenly along the straight line. The target is
 * then parented under this transform.
 */
using UnityEngine;

[System.Serializable]
public class myTunnelScript : MonoBehaviour {

		public Transform target=null;
		public Material material=null;
		public bool useMeshCollision=true;
		public float resolution=1.0f;
		public Vector3[] segmentPos=null;
		public GameObject[] joints=null;
		public GameObject tubeRenderer=null;
		public TubeRenderer line=null;
		public int radialSegments=6;

		public int segments=4;

		public bool tunnel;


	// Use this for initialization
	public virtual void Start () {
		BuildTunnel();
	}
	
	// Update is called once per frame
	public virtual void Update () {
	

	}


    public virtual void BuildTunnel(){
		tubeRenderer = new GameObject("myTunnelGenerated");
		line = tubeRenderer.AddComponent<TubeRenderer>();

		line.useMeshCollision = useMeshCollision;
		// Truncated to int: 10 units at resolution 1 gives 10 segments, 9 gaps between vertex 0
		// here and vertex 9 at target.
		segments= (int)(Vector3.Distance(transform.position,target.position)*resolution);
		if(material){
			// Repeats the texture segments+2 times along the tube's length, keeping texel size
			// steady as the tunnel grows.
			material.SetTextureScale("_MainTex",new Vector2(1,segments+2));
			if(material.GetTexture("_BumpMap")){
				material.SetTextureScale("_BumpMap",new Vector2(1,segments+2));
	    	}
		}
    
    line.vertices = new TubeVertex[segments];
    line.crossSegments = radialSegments;
		line.material = material;
		
    segmentPos = new Vector3[segments];
		joints = new GameObject[segments];
		segmentPos[ 0 ] = transform.position; // transform=tunnel
		segmentPos[ segments - 1 ]= target.position;
		
		var heightSegment =  segments - 1;
		var interval = (target.position-transform.position)/heightSegment;
		
		
		for(int i = 0; i < segments; ++i)
		{			
			var dist = interval * i + transform.position;
			segmentPos[ i ] = dist;
			line.vertices[ i ] = new TubeVertex(dist);
		}
		// From here on the target moves with this object.
		target.parent=transform;
		tunnel=true;
    }

    public virtual void Main (){
	}
}
