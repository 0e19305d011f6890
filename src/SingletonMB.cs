using UnityEngine;

/// <summary>
/// Base of the scene singletons: Instance finds the scene's object on first use, inactive ones too,
/// and finds it again once the kept one is destroyed.
/// </summary>
public class SingletonMB<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T s_Instance;

	public static T Instance
	{
		get
		{
			if(s_Instance == null)
			{
				s_Instance = FindObjectOfType<T>(true);
			}
			return s_Instance;
		}
	}
}
