using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// add this to an empty object with child transforms from which to set a path to follow.
/// </summary>
[SelectionBase]
public class PathDefinition : MonoBehaviour 
{
	public List<Transform> path = new List<Transform>();

	void OnDrawGizmos()
	{
		// A line needs at least two points.
		if(path == null || path.Count <= 1)
		{
			return;
		}
		
		for(int i =1; i < path.Count; i++)
		{
			//rebuild the path when points have gone missing
			if(path[i-1] == null || path[i] == null)
			{
				RebuildPath();
				// The rebuilt path may be shorter; it is drawn on the next call.
				return;
			}

			Gizmos.DrawLine(path[i-1].position, path[i].position);
		}
	}

	/// <summary>
	/// Rebuilds the path from the child transforms and renames them in order.
	/// </summary>
	private void RebuildPath()
	{
		path.Clear();
		// Children are renamed 1, 2, 3 and so on in hierarchy order.
		int n = 1;
		foreach (Transform child in transform)
		{
			path.Add(child);
			child.name = n.ToString();
			n++;
		}
	}

	/// <summary>
	/// Gets the distance along the path from the first to the final target
	/// </summary>
	/// <value>The distance.</value>
	public float Distance
	{
		get
		{
			// A path with no points or one point has length 0, which the duration division in
			// FollowPath depends on.
			if(path == null || path.Count <= 1)
			{
				return 0f;
			}

			float tmpDistance = 0f;

			for(int i = 0; i < path.Count-1; i++)
			{
				tmpDistance += Vector3.Distance(path[i].position, path[i+1].position);
			}
			
			return tmpDistance;
		}
	}

}
