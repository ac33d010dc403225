/*
 * Draws a flat ribbon mesh along a path and puts a target marker at its end. UpdatePath smooths
 * the points with a Catmull-Rom spline and lifts them one unit. For each point it finds a sideways
 * direction by moving and turning this object. It then builds two vertices per point, joins
 * neighbouring pairs with two triangles, sets UVs along the length and places the marker at the
 * last point. With fewer than two smoothed points it clears the mesh and hides the marker.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

[AddComponentMenu("FX/Swing Trail")]
[RequireComponent(typeof(MeshFilter))]
public class SwingTrail : MonoBehaviour {
	
	public Transform _Transform;
	public Renderer _Renderer;
	private MeshFilter _MeshFilter;
	public float height = 2.0f;
	public float minDistance = 0.1f;
	private List<TronTrailSection> sections = new List<TronTrailSection> ();
	private GameObject _Target;
	
	public struct TronTrailSection{
		public Vector3 point;
		public Vector3 upDir;
	}
	// Use this for initialization
	void Awake() {
		_Renderer = GetComponent<Renderer>();
		_Transform = transform;
		_MeshFilter = GetComponent<MeshFilter>();
		// The marker is created once here; UpdatePath only moves it and shows or hides it.
		_Target = Instantiate(Resources.Load("Effects/TargetPrefab") as GameObject) as GameObject;
	}
	
	public void UpdatePath(List<Vector3> points)
	{
		this.sections.Clear ();
		List<Vector3> newList = Interpolate.NewCatmullRom(points.ToArray(), 1, false).ToList();
		if(newList.Count > 1)
		{
			for(int i = 0; i < newList.Count; i++)
			{
				TronTrailSection section;
				section = new TronTrailSection();
				section.point = newList[i] + (Vector3.up);
				// This object's own transform is used as a scratch tool: it moves to each point
				// and aims at the previous one. After the loop it sits at the last point, facing
				// back along the path.
				this.transform.position = section.point;
				if(i > 0)
				{
					this.transform.LookAt(newList[i-1] + Vector3.up);
					section.upDir = this.transform.TransformDirection(Vector3.left);
				}
				else
				{
					section.upDir = this.transform.TransformDirection(Vector3.left);
				}
				// Inserting at the front reverses the order, so sections[0] holds the path's last
				// point.
				sections.Insert(0, section);
			}
			
		}
		else
		{
			
			_MeshFilter.mesh.Clear();
			_Target.GetComponent<Renderer>().enabled = false;
			return;
		}
		
		// store our current mesh object in a temp variable
		// for easier reference
		Mesh mesh = _MeshFilter.mesh;
		mesh.Clear () ;
		
		// don't bother unless we have at least 2 valid sections
		if ( sections.Count < 2 )
		{
			return ;
		}
		
		// cache our world-to-local space conversion matrix
		Matrix4x4 world2local = _Transform.worldToLocalMatrix ;
		Vector3[] verts = null ;
		Vector3[] verts2 = null ;
		
		int numVerts = sections.Count;
		
		verts = new Vector3[numVerts] ;
		verts2 = new Vector3[numVerts] ;
		
		for(int i = 0 ; i < sections.Count ; ++i )
		{
			// upDir is a unit sideways vector, so each section spans two units across.
			verts[i] = sections[i].point + sections[i].upDir;
			verts2[i] = sections[i].point - sections[i].upDir;
		}
		
		Vector3[] vertexArray  = verts.ToArray();
		Vector3[] vertexArray2 = verts2.ToArray();
		if(vertexArray.Length > 0)
		{
			Vector3[] vertices = new Vector3[vertexArray.Length * 2] ;
			Color[] colors = new Color[vertices.Length] ;
			
			//texture co-ord divisions
			List<float> vertDivisions = new List<float>();		
			float trailCumulativeDistance = 0.0f;
			
			for(int index = 0 ; index < vertexArray.Length ; ++index )
			{
				vertices[index * 2    ] = world2local.MultiplyPoint(vertexArray2[index]) ;
				vertices[index * 2 + 1] = world2local.MultiplyPoint(vertexArray[index]) ;

				// calculate the distance between this section and the last
				if ( index > 0 )
				{
					float dist = ( Vector3.Distance( vertices[index * 2], vertices[(index - 1) * 2] ) + Vector3.Distance( vertices[index * 2 + 1], vertices[(index - 1) * 2 + 1] ) ) / 2.0f;
					trailCumulativeDistance += dist;
					vertDivisions.Add( dist );
				}
				
				// make sure we're rendering at full opacity
				colors[index * 2] = Color.white ;
				colors[index * 2 + 1] = Color.white ;
			}
			
			// Duplicates the first distance so the list has one entry per section; the
			// section-count guard above ensures index 0 exists.
			vertDivisions.Insert(0, vertDivisions[0]);
			
			// populate our triangle list based on our expanded vertex set
			int[] triangles = new int[(vertexArray.Length - 1) * 2 * 3] ;
			
			// Each quad uses two triangles; for 3 sections the indices are 0,1,2 2,1,3 then 2,3,4
			// 4,3,5.
			for( int index = 0 ;
				( index < (triangles.Length / 6) );
				++index )
			{
				triangles[index * 6    ] = index * 2 ;
				triangles[index * 6 + 1] = index * 2 + 1 ;
				triangles[index * 6 + 2] = (index) * 2 + 2 ;
				
				triangles[index * 6 + 3] = (index ) * 2 + 2 ;
				triangles[index * 6 + 4] = index * 2 + 1 ;
				triangles[index * 6 + 5] = (index ) * 2 + 3 ;
			}
			 Vector2[] uvs = new Vector2[ vertices.Length  ];
			
			uvs[0] = new Vector2(0.0f, 0.0f); // tail
			
			float quadDivisions = vertDivisions.Count - 1 ;//quantity
			if (vertices.Length > 1)
			{
				uvs[0] = new Vector2(1.0f, 0.0f); // tail
				uvs[1] = new Vector2(0.0f, 1.0f); // tail
				for(int i = 1; i < vertices.Length; i++)
				{
					// v comes from the pair index i/2 over n-1 quads; with 3 sections, vertex 5
					// gets (0, 2/2) = (0, 1), and even vertices take u = 1.
					if(i % 2 != 0)
					{
						// its a facing uv point
						uvs[i] = new Vector2(0.0f, (i / 2) / quadDivisions);
					}
					else
					{
						// its a inner uv point
						uvs[i] = new Vector2(1.0f, (i / 2) / quadDivisions);
					}
				
				}
			}
			mesh.vertices = vertices ;
			mesh.colors = colors ;
			mesh.uv = uvs ;
			mesh.triangles = triangles ;
			mesh.RecalculateNormals () ;
			// Sits slightly above the ribbon's one-unit lift.
			this._Target.transform.position = newList[newList.Count - 1] + (Vector3.up * 1.1f);
			this._Target.GetComponent<Renderer>().enabled = true;
		}
	}
}
