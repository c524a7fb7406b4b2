using UnityEngine;
using System.Collections.Generic;

public class SmoothFilter : MonoBehaviour {
	
	//Laplacian smoothing algo. See the wiki for details
	public static Vector3[] laplacianFilter(Vector3[] sv ,int[] t){	//sv = non transformed (source) vertices
		
		Vector3[] V = new Vector3[sv.Length];
		List<Vector3> adjacentV = new List<Vector3>();
		float sumX = 0.0f, sumY = 0.0f, sumZ = 0.0f;
		
		for(int i = 0 ; i < sv.Length ; i++){
			adjacentV = MeshUtils.findAdjacentNeighbors(sv,t,sv[i]);
			
			// A vertex in no triangle keeps the array's default of (0,0,0), not its source
			// position.
			if(adjacentV.Count != 0){
				sumX = 0.0f;
				sumY = 0.0f;
				sumZ = 0.0f;
				
				for(int j = 0 ; j < adjacentV.Count ; j++){
					sumX = sumX + adjacentV[j].x;
					sumY = sumY + adjacentV[j].y;
					sumZ = sumZ + adjacentV[j].z;
				}
				// Example: neighbours at (0,0,0), (2,0,0) and (1,3,0) give (1,1,0).
				V[i].x = (sumX)/adjacentV.Count;
				V[i].y = sumY/adjacentV.Count;
				V[i].z = sumZ/adjacentV.Count;
			}
		}
		return V;
	}//End of Smoothing Function
	
	
	
	//*****************************************************************************************************************************
	
	
	//Hcf smoothing algo. See the wiki for details
	public static Vector3[] hcFilter(Vector3[] sv ,Vector3[] pv ,int[] t, float alpha, float beta){
		
		Vector3[] vertices = new Vector3[sv.Length];
		Vector3[] b = new Vector3[sv.Length];
		
		vertices = laplacianFilter(sv,t);	//get the laplacian filtered vertices
		
		//do some calculation
		for(int i = 0 ; i < vertices.Length ; i++){
			b[i].x = vertices[i].x - ( (alpha * sv[i].x) + ((1.0f - alpha) * pv[i].x) );
			b[i].y = vertices[i].y - ( (alpha * sv[i].y) + ((1.0f - alpha) * pv[i].y) );
			b[i].z = vertices[i].z - ( (alpha * sv[i].z) + ((1.0f - alpha) * pv[i].z) );
		}
		
		//some more calculation
		List<int> adjacentVIndx = new List<int>();
		float sumX = 0.0f, sumY = 0.0f, sumZ = 0.0f;
		
		for(int i = 0 ; i < b.Length ; i++){
			adjacentVIndx.Clear();
			// Indexes come from position-deduplicated neighbours, so each neighbour position reads
			// b once.
			adjacentVIndx = MeshUtils.findAdjacentNeighborIndexes(sv,t,sv[i]);
			// A vertex in no triangle has no neighbours to average, so it keeps its laplacian value.
			if(adjacentVIndx.Count == 0) continue;
			
			sumX = 0.0f;
			sumY = 0.0f;
			sumZ = 0.0f;
			
			for(int j = 0 ; j < adjacentVIndx.Count ; j++){
				sumX = sumX + b[adjacentVIndx[j]].x;
				sumY = sumY + b[adjacentVIndx[j]].y;
				sumZ = sumZ + b[adjacentVIndx[j]].z;
			}
			
			// Each vertex is pulled back by beta of its own offset plus (1-beta) of its
			// neighbours' mean offset.
			vertices[i].x = vertices[i].x - ( (beta * b[i].x) + ( ( (1.0f - beta) / adjacentVIndx.Count) * sumX));
			vertices[i].y = vertices[i].y - ( (beta * b[i].y) + ( ( (1.0f - beta) / adjacentVIndx.Count) * sumY));
			vertices[i].z = vertices[i].z - ( (beta * b[i].z) + ( ( (1.0f - beta) / adjacentVIndx.Count) * sumZ));
			
		}
		
		
		return vertices;
	}//End of Function
	
}
