/*
 * Moves a pickup along negative Z at the speed passed to InitDiamond, through its rigidbody
 * velocity.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class Diamond : MonoBehaviour
{
	#region Private Variables

	Rigidbody Rb;

	#endregion

	#region Public Methods

	public void InitDiamond(float speed)
	{
		Rb = GetComponent<Rigidbody>();
		Rb.velocity = new Vector3(0, 0, speed * -1);
	}

	#endregion
}
