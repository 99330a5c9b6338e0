/*
 * When this object collides, a downward ray from its position finds the collider below it. If that
 * collider has a MeshDeformer and shape is 0, each contact point is pressed into it with the
 * public radius, force and depth settings. The deformer's vertices are then written back into its
 * mesh.
 */
using UnityEngine;

public class Depress:MonoBehaviour{
	Ray uniRay;
	RaycastHit hit;
	MeshDeformer deformer;
	public float FLOAT_CLAMP_RADIUS, FORCE_FACTOR, MAX_DEPTH;
	int dirPress = 1;
	public int shape;
	
	void Start(){
		
	}
	
	void Update(){
		
	}
	
	void OnCollisionEnter(Collision coll){
			uniRay = new Ray(transform.position, Vector3.down);
			Physics.Raycast(uniRay, out hit);
			if(hit.collider){
				deformer = hit.collider.GetComponent<MeshDeformer>();
			}
			if(deformer){
				if(shape==0){
					foreach (ContactPoint cp in coll.contacts){
						deformer.press_sand(cp.point,dirPress,false,FLOAT_CLAMP_RADIUS,FORCE_FACTOR,MAX_DEPTH);
					}
					// Writes the vertices back once after all contacts, so normals are
					// recalculated once per collision rather than once per contact.
					deformer.DaMesh.vertices = deformer.Vertix;
					deformer.DaMesh.RecalculateNormals();
				}
			}
			// Cleared so that a later collision whose ray hits nothing does not reuse this
			// deformer.
			deformer = null;
		}
}
