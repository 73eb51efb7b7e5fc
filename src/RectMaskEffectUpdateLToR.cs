/*
 * Left-to-right mask sweep. After the base update, each vertex in arrIndices gets x = (deltaTime −
 * halfTotalTime) / halfTotalTime × halfWidth. It goes from −halfWidth at deltaTime 0, through 0 at
 * halfTotalTime, to +halfWidth at twice that.
 */
using UnityEngine;

public class RectMaskEffectUpdateLToR : RectMaskEffectUpdateSideToSide{
	public RectMaskEffectUpdateLToR(float startTime, float totalTime, float halfHeight, float halfWidth) : base(startTime, totalTime, halfHeight, halfWidth){
			arrIndicesFirst = new int[]{6,7,8};
			arrIndicesAfter = new int[]{0,1,5,6,7,8,9};
	} 
	public override void UpdateEffect(Mesh mesh){
		base.UpdateEffect(mesh);
		Vector3[] newVertices = mesh.vertices; 
		foreach(int i in arrIndices){ 
			newVertices[i].x =  (deltaTime - halfTotalTime)/ halfTotalTime * halfWidth;
		}  
		mesh.vertices = newVertices;
	}
}
