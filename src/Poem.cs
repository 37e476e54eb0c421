/*
 * Runs an in-order reading puzzle: segments report sightings to TextSeen, which advances
 * lastViewedID only for the next ID, and a four-second timer then resets progress unless the next
 * word is seen. Seeing the last word completes the poem, showing the idol and disabling this
 * object. Editor gizmo callbacks build and place the segments.
 */
using UnityEngine;

public class Poem : MonoBehaviour 
{
	public bool 			poemComplete 	= false;
	
	public string[] 		ttt;
	public bool 			t1 				= false;
	public bool 			t2 				= false;
	public bool 			t3 				= false;
	public float			p;
	
	public Transform[] 		transforms;
	
	public GameObject		idol;
	
	public System.Collections.Generic.List<PoemSegment>		texts = new System.Collections.Generic.List<PoemSegment>();
	
	public int 				lastViewedID	= -1;
	private float 			_timer 			= 4;
	
	
	public string 			text = "A storm tolls overhead and I look to the skies in anticipation and unforgiving eyes. Rain mingles with tears as dazzling bolts of lightning split and fracture the Earth. The ground shatters into fragments like the shards of a broken mirror. Looking down I see my hell peering back at me, twisted and gnarled. I see it gleaming. Whole. Beautiful. I wait for the booming thunder, ears teetering on the precipice of a valley of muteness. Silence pierces the landscape. What is the sound of suffering? It is the sound of teeth gnawing and crunching incessantly. Mindless. Unquestioning. A faint whistling. Is it a memory of a more naïve time, or the wind guiding me to my destination? Listening close I hear my hell sneering at me, silent but present.";
	
	void Start () 
	{
		for(int i = 0; i < texts.Count; i++)
			texts[i].poem = this;
	}

	void Update () 
	{
		for(int i = 0; i < texts.Count; i++)
			texts[i].transform.LookAt(Camera.main.transform.position);
		
		if(lastViewedID != -1 && !poemComplete)
			_timer -= Time.deltaTime;
		
		if(_timer <= 0)
			Reset();
		
		
		if(poemComplete && !idol.activeSelf)
		{
			idol.SetActive(true);
			// Unparenting before this object is disabled keeps the idol active if it was a child.
			idol.transform.parent = null;
			gameObject.SetActive(false);
		}
	}
	
	void TextSeen(int id)
	{
		// Out-of-order sightings are ignored: with lastViewedID 2, only ID 3 advances and restarts
		// the four-second timer.
		if(lastViewedID == id - 1)
		{
			lastViewedID = id;
			_timer = 4;
		}
		
		// With 5 segments, seeing ID 4 after ID 3 completes the poem.
		if(lastViewedID == (texts.Count -1))
			CompletePoem();
	}
	
	public void CompletePoem()
	{
		poemComplete = true;
	}
	
	public void Reset()
	{
		lastViewedID = -1;
		_timer = 4;
		for(int i = 0; i < texts.Count; i++)
			texts[i].Reset();
	}
	
	void OnDrawGizmos()
	{
		iTween.DrawPath(transforms);
		
		if(t3)
		{
			for(int i = 0; i < texts.Count; i++)
			{
				// Segment i sits at fraction (i+1)/count, so 4 segments land at 0.25, 0.5, 0.75
				// and 1, none at the path start.
				float val = (float)(i+1)/texts.Count;
				texts[i].transform.position = iTween.PointOnPath(transforms, val);
			}
		}

	}
	
	void OnDrawGizmosSelected()
	{
		if(t1 && !t2)
		{
			t2 = true;
			// t2 makes this run once; each word clones child 0 and takes its index as ID.
			ttt = text.Split(' ');
			GameObject g = transform.GetChild(0).gameObject;
			for(int i = 0; i < ttt.Length; i++)
			{
				GameObject o = Instantiate(g) as GameObject;
				o.name = "PoemSegment_"+i;
				o.GetComponent<TextMesh>().text = ttt[i];
				texts.Add(o.GetComponent<PoemSegment>());
				texts[i].ID = i;
			}
		}
	}
}
