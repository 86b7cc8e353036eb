using UnityEngine;

/// <summary>
/// Raises the object once by 0.1 units on its first frame. SetOff only stops a rise that has not
/// yet run.
/// </summary>
public class Growth : MonoBehaviour {    
    public int delaytime;
    bool trigger = true;	
	
	void Start () 
	{
        trigger = true;
        Invoke("SetOff", delaytime);
    }	

	void Update () 
	{
        if (trigger)
        {
            transform.position = new Vector3(transform.position.x, transform.position.y + 0.1f, transform.position.z);
            trigger = false;
        }
	}

    public void SetOff()
    {
        trigger = false;
    }
}
