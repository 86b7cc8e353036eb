using UnityEngine;

/// <summary>
/// Raises the object by 0.1 units each frame until SetOff, delaytime seconds after Start.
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
        }
	}

    public void SetOff()
    {
        trigger = false;
    }
}
