/*
 * Static helpers that find a position's neighbours in a triangle list. Each finder scans every
 * vertex whose position matches the given one by Mathf.Approximately, so split vertices sharing
 * that position all count. For each triangle that uses such a vertex, it collects the triangle's
 * two other corners. Corner positions already collected are dropped by the same approximate test,
 * so each neighbouring position appears once.
 */
using UnityEngine;
using System.Collections.Generic;

public class MeshUtils : MonoBehaviour {

	/// <summary>
	/// Returns neighbour positions, or an empty list when no vertex matches. t must hold whole
	/// triangles, because j+1 and j+2 are read at each step of three.
	/// </summary>
	public static List<Vector3> findAdjacentNeighbors(Vector3[] v, int[] t, Vector3 vertex){ 
		List <Vector3> adjacentVertices = new List<Vector3>();
		List <int> allTriIndexes = new List<int>();
		int q = 0;
		
		for(int i = 0; i < v.Length; i ++){
			
			//find the vertex that we want 
			if(Mathf.Approximately(vertex.x, v[i].x) && Mathf.Approximately(vertex.y, v[i].y) && Mathf.Approximately(vertex.z, v[i].z)){
			
					//Get Triangles that contain the vertex
					int p = 0;
					int r = 0;
				
					bool triFlag = false;
				
					for(int j=0;j<t.Length;j+=3){
						// Start offsets of used triangles are kept across all matching vertices,
						// so each triangle gives up its corners at most once.
						if(!allTriIndexes.Contains(j)){
						
							p=0;
							r=0;
							triFlag = false;
						
							
							// The last of the three checks that matches sets p and r to the other
							// two corners. For example, triangle (4,7,9) with i = 7 gives p = 4
							// and r = 9.
							if(i == t[j]){
								p = t[j+1];
								r = t[j+2];
								triFlag = true;
							}
							if(i == t[j+1]){
								p = t[j];
								r = t[j+2];
								triFlag = true;
							}
							if(i == t[j+2]){
								p = t[j];
								r = t[j+1];
								triFlag = true;
							}
							q++;
						
							if(triFlag){
								allTriIndexes.Add(j);
							
								if(isVertexExist(adjacentVertices,v[p]) == false){
									adjacentVertices.Add(v[p]);
								}
							
								if(isVertexExist(adjacentVertices,v[r]) == false){
									adjacentVertices.Add(v[r]);
								}
							
								triFlag = false;
							}

						}

					}
				
				
				} 
				
			} // End of positions loop
		
		
		
		return adjacentVertices;
		
	}//End Function
	
	
	
	//Function return same indexes of the adjacent points
	public static List<int> findAdjacentNeighborIndexes(Vector3[] v, int[] t, Vector3 vertex){ 
		


		// An index is recorded only when its position is new. So where several split vertices
		// share a neighbouring position, only the first one met is returned.
		List <int> adjacentVerticesIndx  = new List<int>();
		List <Vector3> adjacentVertices = new List<Vector3>();
		List <int> allTriIndexes = new List<int>();
		int q = 0;
		
		for(int i = 0; i < v.Length; i ++){
			
			//find the vertex that we want 
			if(Mathf.Approximately(vertex.x, v[i].x) && Mathf.Approximately(vertex.y, v[i].y) && Mathf.Approximately(vertex.z, v[i].z)){
				
				
				//Get Triangles that contain the vertex
				int p = 0;
				int r = 0;
				
				bool triFlag = false;
				for(int j=0;j<t.Length;j+=3){
					
					if(!allTriIndexes.Contains(j)){
					
						p=0;
						r=0;
						triFlag = false;
					
						
						if(i == t[j]){
							p = t[j+1];
							r = t[j+2];
							triFlag = true;
						}
						if(i == t[j+1]){
							p = t[j];
							r = t[j+2];
							triFlag = true;
						}
						if(i == t[j+2]){
							p = t[j];
							r = t[j+1];
							triFlag = true;
						}
						q++;
						
						if(triFlag){
							allTriIndexes.Add(j);
							
							if(isVertexExist(adjacentVertices,v[p]) == false){
								adjacentVertices.Add(v[p]);
								adjacentVerticesIndx.Add(p);
							}
							
							if(isVertexExist(adjacentVertices,v[r]) == false){
								adjacentVertices.Add(v[r]);
								adjacentVerticesIndx.Add(r);
							}
							
							triFlag = false;
						}

					}
					
				}
				
				
			} 
			
		} // End of position loop
		
		return adjacentVerticesIndx;
	}//End of function
	
	
	
	
	
	//Check there is the same vertex in the same list 
	private static bool isVertexExist (List<Vector3> adjacentV , Vector3 v) {
		
		// Linear scan with a per-axis Mathf.Approximately test; it stops at the first match.
		bool exist = false;
		
		foreach(Vector3 ve in adjacentV){
			
			if(Mathf.Approximately(ve.x,v.x) && Mathf.Approximately(ve.y,v.y) && Mathf.Approximately(ve.z,v.z)){
				exist = true;
				break;
			}
		}
		
		return exist;
	}//End of Function

}
