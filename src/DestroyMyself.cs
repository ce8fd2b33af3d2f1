using UnityEngine;

public class DestroyMyself : MonoBehaviour {

	public TitleEfect TE;
	
	void Start ()
    {
        // Destroys its GameObject after 0.2 s.
        Destroy(gameObject, 0.2f);
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
