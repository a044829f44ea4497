// Stand-in for iTween, the tweening library. It turns the object at once instead of over time.
using UnityEngine;

public class iTween
{
	/// <summary>Turns target to face looktarget.</summary>
	public static void LookTo(GameObject target, Vector3 looktarget, float time)
	{
		target.transform.LookAt(looktarget);
	}
}
