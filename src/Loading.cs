using UnityEngine;

public class Loading : MonoBehaviour {
	float timer;
	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	    
	    timer += Time.deltaTime;
	    
	    // Scene index 2 loads once accumulated frame time exceeds 1.5 seconds.
	    if(timer > 1.5f)
	        Application.LoadLevel(2);
	}
}
