using UnityEngine;

public class InstEnv : MonoBehaviour
{
    public GameObject Environment; 
    /// <summary>
    /// Runs in Awake so the environment exists before any Start method runs.
    /// </summary>
    void Awake()
    {
        // Instantiate GameObject with the exact same position and rotation as this GameObject
        Instantiate(Environment, transform.position, transform.rotation);
    }


	void Start () 
    {
	
	}
	

	void Update () 
    {
	
	}
}
