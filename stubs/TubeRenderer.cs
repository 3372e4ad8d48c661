// Stand-in for the TubeRenderer plug-in, a renderer that draws a tube through its vertices: a plain
// component that keeps what myTunnelScript.cs sets on it. It draws nothing.
using UnityEngine;

[System.Serializable]
public class TubeRenderer : MonoBehaviour {
	public bool useMeshCollision;
	public TubeVertex[] vertices;
	public int crossSegments;
	public Material material;
}

[System.Serializable]
public class TubeVertex {
	public Vector3 point;

	public TubeVertex (Vector3 point) {
		this.point = point;
	}
}
