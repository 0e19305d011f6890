using UnityEngine;

/// <summary>
/// Vibrates the device: the impacts only while vibrations are enabled, the demo's DoHaptic always.
/// </summary>
public class HapticFeedback : SingletonMB<HapticFeedback>
{
	public enum NotificationType
	{
		Success
	}

	public enum HapticForce
	{
		Medium
	}

	public void DoHeavyImapactHaptic()
	{
		Vibrate();
	}

	public void DoLightImapactHaptic()
	{
		Vibrate();
	}

	public static void DoHaptic(NotificationType _Type)
	{
		Handheld.Vibrate();
	}

	public static void DoHaptic(HapticForce _Force)
	{
		Handheld.Vibrate();
	}

	private void Vibrate()
	{
		if(SingletonMB<SaveManager>.Instance.AreVibrationsEnabled())
		{
			Handheld.Vibrate();
		}
	}
}
