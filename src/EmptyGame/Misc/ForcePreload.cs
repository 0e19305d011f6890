using UnityEngine;

namespace EmptyGame.Misc
{
	/// <summary>
	/// Has no behaviour of its own.
	/// </summary>
	public class ForcePreload : MonoBehaviour
	{
	}
}
