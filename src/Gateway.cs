/*
 * Moves a gateway object along negative Z and tilts it about Z. InitGateway sets the id, the tilt
 * and the rigidbody velocity once. RespawnGateway reuses the object by moving it to a new Z and
 * tilt, and leaves the velocity unchanged.
 */
using UnityEngine;

public class Gateway : MonoBehaviour
{

	#region Public Variables

	[Header("# Obj #")]
	public GameObject GatewaySuccess_Obj;

	#endregion


	#region Private Variables

	Rigidbody Rb;

	public int gatewayId { get; private set; }

	#endregion


	#region Public Methods

	public void InitGateway(int gatewayId, float rotZ, float speed)
	{
		this.gatewayId = gatewayId;
		SetRotZ(rotZ);

		Rb = GetComponent<Rigidbody>();
		Rb.velocity = new Vector3(0, 0, speed * -1);
	}

	public void RespawnGateway(int gatewayId, float spawnPoint, float rotZ)
	{
		this.gatewayId = gatewayId;

		transform.position = new Vector3(transform.position.x, transform.position.y, spawnPoint);
		SetRotZ(rotZ);
	}

	void SetRotZ(float rotZ)
	{
		Quaternion target = Quaternion.Euler(new Vector3(0, 0, rotZ));
		transform.rotation = target;
	}
	#endregion
}
