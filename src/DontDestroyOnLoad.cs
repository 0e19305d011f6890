using UnityEngine;

/// <summary>
/// Has no behaviour of its own; every method body is empty.
/// </summary>
public class DontDestroyOnLoad : MonoBehaviour 
{

	public DontDestroyOnLoad()
	{
	
	}

	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
}
