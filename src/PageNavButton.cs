using UnityEngine;

public class PageNavButton : MonoBehaviour {

	

	
	public Transform[] Points;
	
	private GameObject mObject;
	
	
	
	// Use this for initialization
	void Start () {
	
	
		// Vertices follow the order of Points, in each point's local space; no triangles are set,
		// so the mesh has nothing to draw.
		var vertices = new Vector3[Points.Length];
		
		for(int i=0; i<Points.Length; i++)
		{
			vertices[i] = Points[i].localPosition;
		}
		
		
		 Mesh mesh = new Mesh();
		 mesh.name = "1123";
		 mesh.vertices = vertices;
		

			
			// The mesh object is created at the scene root and carries DontDestroy; OnDestroy removes
			// it with the button.
			mObject = new GameObject("MESH");
		
		 MeshFilter mfilter = mObject.AddComponent<MeshFilter>();
		 mfilter.mesh=mesh;

		 var mRenderer = mObject.AddComponent<MeshRenderer>();
		 mObject.AddComponent<DontDestroy>();
	}
	
	void OnDestroy () {
		Destroy(mObject);
	}
	   
	



	void OnClick(GameObject go)
	{


	}

	
	// Update is called once per frame
	void Update () {
	
		
		
	}
}
