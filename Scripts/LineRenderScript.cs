using UnityEngine;

public class LineRenderScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		LineRenderer lineRenderer = GetComponent<LineRenderer> ();
		// Two vertices in local space, so the line follows this object when it moves.
		lineRenderer.SetVertexCount (2);
		lineRenderer.SetColors (Color.blue, Color.blue);
		lineRenderer.material.color = Color.black;
		lineRenderer.useWorldSpace = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
