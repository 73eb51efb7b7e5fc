/*
 * Bottom-to-top mask sweep. After the base update, each vertex in arrIndices gets y = (deltaTime −
 * halfTotalTime) / halfTotalTime × halfHeight. For example, with halfTotalTime 1 and halfHeight 2,
 * deltaTime 0.5 gives y = −1.
 */
using UnityEngine;

public class RectMaskEffectUpdateBToT : RectMaskEffectUpdateSideToSide{
	public RectMaskEffectUpdateBToT(float startTime, float totalTime, float halfHeight, float halfWidth) : base(startTime, totalTime, halfHeight, halfWidth){
			arrIndicesFirst = new int[]{4,5,6};
			arrIndicesAfter = new int[]{0,3,4,5,6,7};
	} 
	public override void UpdateEffect(Mesh mesh){
		base.UpdateEffect(mesh);
		Vector3[] newVertices = mesh.vertices; 
		foreach(int i in arrIndices){ 
			newVertices[i].y =  (deltaTime - halfTotalTime)/ halfTotalTime * halfHeight;
		}  
		mesh.vertices = newVertices;
	}
}
