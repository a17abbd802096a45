/*
 * Builds a ring of bricks around this object from one Level entry. Each brick is placed by index
 * at an even angle and sized from range strings. It is parented to the container and added to its
 * list, then rotated to face the centre.
 */
using UnityEngine;
using System.Globalization;
using static XMLData;

public class BrickSpawner : MonoBehaviour 
{
	public Brick prefab;
	public BrickContainer container;

	void Start () 
	{
	
	}



	public void Spawn(Level xmlData)
	{
		Vector3 center = transform.position;
		for (int i = 0; i < xmlData.BrickAmount; i++) 
		{

			// Integer math spaces the bricks evenly, offset by 180 so the first sits below the
			// centre. With 8 bricks the angles are 180, 225, … 495. When BrickAmount is 0 the loop
			// never runs.
			int angle = (i * 360 / xmlData.BrickAmount) + (180);
			float radius = 3f;
			// "a-b" picks a random value between a and b, and a single number is used as given.
			// Parsing is culture-invariant, so "2.5" is read the same on any locale.
			string[] radiusRange = xmlData.Radius.Split(char.Parse("-"));

			if(radiusRange.Length > 1)
			{
				radius = UnityEngine.Random.Range(float.Parse(radiusRange[0], CultureInfo.InvariantCulture), float.Parse(radiusRange[1], CultureInfo.InvariantCulture));
			}
			else
			{
				radius = float.Parse(radiusRange[0], CultureInfo.InvariantCulture);
			}


			Vector3 pos = RandomCircle(center, radius, angle);
	

			Brick b = Instantiate(prefab, pos, Quaternion.identity);
			b.xmlData = xmlData;

			string[] lenRange = xmlData.BrickLength.Split(char.Parse("-"));
			string[] widRange = xmlData.BrickWidth.Split(char.Parse("-"));

		

			float len = 1;
			float wid = 1;

			if(lenRange.Length > 1)
			{
				len = UnityEngine.Random.Range(float.Parse(lenRange[0], CultureInfo.InvariantCulture), float.Parse(lenRange[1], CultureInfo.InvariantCulture));
			}
			else
			{
				len = float.Parse(lenRange[0], CultureInfo.InvariantCulture);
			}

			if(widRange.Length > 1)
			{
				wid = UnityEngine.Random.Range(float.Parse(widRange[0], CultureInfo.InvariantCulture), float.Parse(widRange[1], CultureInfo.InvariantCulture));
			}
			else
			{
				wid = float.Parse(widRange[0], CultureInfo.InvariantCulture);
			}
			



			// Length becomes the x scale and width the y scale.
			b.transform.localScale = new Vector2(len, wid);
			b.transform.SetParent(container.transform);
			container.bricks.Add(b);


			
			// Points the brick's local x axis at the spawner centre, so its length runs along the
			// radius.
			Vector3 diff = transform.position - b.transform.position;
			float rot_z = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
			b.transform.rotation = Quaternion.AngleAxis(rot_z, Vector3.forward);
			

		}
	}




	/// <summary>
	/// Not random: sine gives x and cosine gives y, so angles run clockwise from straight up. At
	/// 180 degrees the result is (center.x, center.y - radius).
	/// </summary>
	Vector3 RandomCircle ( Vector3 center, float radius, int angle  ){
		Vector3 pos;
		pos.x = center.x + radius * Mathf.Sin(angle * Mathf.Deg2Rad);
		pos.y = center.y + radius * Mathf.Cos(angle * Mathf.Deg2Rad);
		pos.z = center.z;
		return pos;
	}
	
}
