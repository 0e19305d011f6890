using UnityEngine;

/// <summary>
/// Has no behaviour of its own; every method body is empty.
/// </summary>
public class DontDestroyOnLoad : MonoBehaviour 
{

	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
}
