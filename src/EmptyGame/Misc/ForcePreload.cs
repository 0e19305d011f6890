using UnityEngine;

namespace EmptyGame.Misc
{
	/// <summary>
	/// Has no behaviour of its own; only an empty constructor.
	/// </summary>
	public class ForcePreload : MonoBehaviour
	{
		public ForcePreload()
		{
			
		}
	}
}
