/*
 * Splits the effect's total time into eight equal phases. On each update it sets one coordinate of
 * the mesh vertices according to the current phase, moving it between zero and plus or minus the
 * half width or half height.
 */
using UnityEngine;

public class RectMaskEffectUpdateCircle : RectMaskEffectUpdate {
	float timePerTriangle;
	public RectMaskEffectUpdateCircle(float startTime, float totalTime, float halfHeight, float halfWidth) : base(startTime, totalTime, halfHeight, halfWidth){
		timePerTriangle = totalTime * 0.125f;
	}
	public override void UpdateEffect(Mesh mesh){
		float totalTimeDelta = Time.time - startTime;
		Vector3[] newVertices = mesh.vertices;
		float deltaTimeBetwTriangles = (totalTimeDelta % timePerTriangle) / timePerTriangle;
		// The phase is numbered from 1. With totalTime 8, each phase lasts 1, so 2.5 seconds after
		// startTime gives a fraction of 0.5 and phase 3.
		int lastTriangle = (int)(totalTimeDelta / timePerTriangle) + 1;
		for(int i = 1; i <= lastTriangle ; i ++){
		// The switch tests the phase, not i, so vertices 1 through lastTriangle all receive the
		// current phase's value. For example, phase 3 at fraction 0.5 sets each of their y to
		// −halfHeight / 2. Beyond eight phases, no case matches.
		switch(lastTriangle){
			case 1:   
				newVertices[i].x = halfWidth * deltaTimeBetwTriangles; 
				break;
			case 2:
				newVertices[i].y = halfHeight - halfHeight * deltaTimeBetwTriangles; 
				break;
			case 3:
				newVertices[i].y = -halfHeight * deltaTimeBetwTriangles;
				break;
			case 4:
				newVertices[i].x = halfWidth * (1 - deltaTimeBetwTriangles); 
				break;
			case 5:
				newVertices[i].x = -halfWidth * deltaTimeBetwTriangles; 
				break;
			case 6:
				newVertices[i].y = -halfHeight * (1 - deltaTimeBetwTriangles); 
				break;
			case 7:
				newVertices[i].y = halfHeight * deltaTimeBetwTriangles; 
				break;
			case 8:
				newVertices[i].x = -halfWidth + halfWidth * deltaTimeBetwTriangles;
				break;
			}
		}
		mesh.vertices = newVertices;			
	}
}
