/*
 * Right-to-left mask sweep. After the base update, each vertex in arrIndices gets x =
 * (halfTotalTime − deltaTime) / halfTotalTime × halfWidth. It goes from +halfWidth at deltaTime 0,
 * through 0 at halfTotalTime, to −halfWidth at twice that.
 */
using UnityEngine;

public class RectMaskEffectUpdateRToL : RectMaskEffectUpdateSideToSide{
	public RectMaskEffectUpdateRToL(float startTime, float totalTime, float halfHeight, float halfWidth) : base(startTime, totalTime, halfHeight, halfWidth){
			arrIndicesFirst = new int[]{2,3,4};
			arrIndicesAfter = new int[]{0,1,2,3,4,5,9};
	} 
	public override void UpdateEffect(Mesh mesh){
		base.UpdateEffect(mesh);
		Vector3[] newVertices = mesh.vertices; 
		foreach(int i in arrIndices){ 
			newVertices[i].x =  (halfTotalTime - deltaTime)/ halfTotalTime * halfWidth;
		}  
		mesh.vertices = newVertices;
	}
}
