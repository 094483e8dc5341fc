/*
 * Each frame, points the NavMeshAgent at the player's current position and then lines up the four
 * wheel meshes with their WheelColliders. The same steps repeat for every wheel. A ray is cast
 * down from the collider's centre over the suspension length plus the radius, scaled by this
 * object's y scale. If it hits a non-trigger collider outside this hierarchy, the mesh sits one
 * radius above the hit point; otherwise it hangs at full suspension drop. Spin angles build up in
 * four fields from each collider's rpm. Debug lines show suspension force and slip in the Scene
 * view.
 */
using UnityEngine;

public class V_ComputerChaser : MonoBehaviour {
	public GameObject m_goPlayer;
	public NavMeshAgent agent;

	public Rigidbody rigid;
	public Transform FrontLeftWheelTransform, FrontRightWheelTransform;
	public Transform RearLeftWheelTransform, RearRightWheelTransform;
	public WheelCollider FrontLeftWheelCollider, FrontRightWheelCollider;
	public WheelCollider RearLeftWheelCollider, RearRightWheelCollider;

	/// <summary>
	/// Running spin angle in degrees for each wheel mesh, added to every frame and never reset.
	/// </summary>
	private float rotationValueFL, rotationValueFR, rotationValueRL, rotationValueRR;

	// Update is called once per frame
	void Update () {
		// The destination is set again every frame so the agent keeps following a moving player.
		agent.SetDestination (m_goPlayer.transform.position);

		RaycastHit hit;
		WheelHit WH;
		Vector3 wheelPos;

		// wheel position calculation and wheel collider rotation calculations
		wheelPos = FrontLeftWheelCollider.transform.TransformPoint (FrontLeftWheelCollider.center);
		// The ground contact read here is used only inside the branch below, when the raycast also
		// finds ground.
		FrontLeftWheelCollider.GetGroundHit (out WH);
		// For example, suspensionDistance 0.3, radius 0.4 and a y scale of 1 give a 0.7 unit ray.
		// The root check ignores colliders whose root is this object, so the car's own body does
		// not count as ground.
		if (Physics.Raycast (wheelPos, -FrontLeftWheelCollider.transform.up, out hit, (FrontLeftWheelCollider.suspensionDistance + FrontLeftWheelCollider.radius) * transform.localScale.y) && !hit.collider.isTrigger
			&& hit.transform.root != transform) {
				// The mesh centre is placed one wheel radius above the ground point, along the
				// collider's up direction.
				FrontLeftWheelTransform.transform.position = hit.point + (FrontLeftWheelCollider.transform.up * FrontLeftWheelCollider.radius) * transform.localScale.y;
				// The contact's depth below the collider transform, minus the radius, as a
				// fraction of the suspension length. For example, a depth of 0.5, radius 0.4 and
				// suspension 0.2 give 0.5. A value of 0 or less is drawn in magenta.
				float extension = (-FrontLeftWheelCollider.transform.InverseTransformPoint (WH.point).y - FrontLeftWheelCollider.radius) / FrontLeftWheelCollider.suspensionDistance;

				// The line length is the contact force divided by the car's mass.
				Debug.DrawLine (WH.point, WH.point + (FrontLeftWheelCollider.transform.up * (WH.force / rigid.mass)), extension <= 0.0f ? Color.magenta : Color.white); //suspensionfeedback
				Debug.DrawLine (WH.point, WH.point - (FrontLeftWheelCollider.transform.forward * WH.forwardSlip), Color.green); //forward slip
				Debug.DrawLine (WH.point, WH.point - (FrontLeftWheelCollider.transform.right * WH.sidewaysSlip), Color.red); //sideways slip
		} else
			FrontLeftWheelTransform.transform.position = wheelPos - (FrontLeftWheelCollider.transform.up * FrontLeftWheelCollider.suspensionDistance) * transform.localScale.y;


		// One rpm is 360 degrees per 60 seconds, hence 6 degrees per second. For example, 100 rpm
		// over a 0.02 s frame adds 12 degrees.
		rotationValueFL += FrontLeftWheelCollider.rpm * (6) * Time.deltaTime;
		// The front wheels also take the collider's steerAngle as yaw, so the meshes turn with
		// steering.
		FrontLeftWheelTransform.transform.rotation = FrontLeftWheelCollider.transform.rotation
				* Quaternion.Euler (rotationValueFL, FrontLeftWheelCollider.steerAngle, FrontLeftWheelCollider.transform.rotation.z);




		// Same placement and spin steps for the front right wheel.
		wheelPos = FrontRightWheelCollider.transform.TransformPoint (FrontRightWheelCollider.center);
		FrontRightWheelCollider.GetGroundHit (out WH);
		if (Physics.Raycast (wheelPos, -FrontRightWheelCollider.transform.up, out hit, 
			(FrontRightWheelCollider.suspensionDistance + FrontRightWheelCollider.radius) * transform.localScale.y) && !hit.collider.isTrigger
			&& hit.transform.root != transform) {
				FrontRightWheelTransform.transform.position = hit.point + (FrontRightWheelCollider.transform.up * FrontRightWheelCollider.radius) * transform.localScale.y;
				float extension = (-FrontRightWheelCollider.transform.InverseTransformPoint (WH.point).y - FrontRightWheelCollider.radius) / FrontRightWheelCollider.suspensionDistance;

				Debug.DrawLine (WH.point, WH.point + (FrontRightWheelCollider.transform.up * (WH.force / rigid.mass)), extension <= 0.0f ? Color.magenta : Color.white); //suspensionfeedback
				Debug.DrawLine (WH.point, WH.point - (FrontRightWheelCollider.transform.forward * WH.forwardSlip), Color.green); //forward slip
				Debug.DrawLine (WH.point, WH.point - (FrontRightWheelCollider.transform.right * WH.sidewaysSlip), Color.red); //sideways slip
		} else
			FrontRightWheelTransform.transform.position = wheelPos - (FrontRightWheelCollider.transform.up * FrontRightWheelCollider.suspensionDistance) * transform.localScale.y;


		rotationValueFR += FrontRightWheelCollider.rpm * (6) * Time.deltaTime;
		FrontRightWheelTransform.transform.rotation = FrontRightWheelCollider.transform.rotation
				* Quaternion.Euler (rotationValueFR, FrontRightWheelCollider.steerAngle, FrontRightWheelCollider.transform.rotation.z);





		// The rear wheels use the same placement but no steering angle; their Euler yaw stays 0.
		wheelPos = RearLeftWheelCollider.transform.TransformPoint (RearLeftWheelCollider.center);
		RearLeftWheelCollider.GetGroundHit (out WH);
		if (Physics.Raycast (wheelPos, -RearLeftWheelCollider.transform.up, out hit, 
			(RearLeftWheelCollider.suspensionDistance + RearLeftWheelCollider.radius) * transform.localScale.y) && !hit.collider.isTrigger
			&& hit.transform.root != transform) {
				RearLeftWheelTransform.transform.position = hit.point + (RearLeftWheelCollider.transform.up * RearLeftWheelCollider.radius) * transform.localScale.y;
				float extension = (-RearLeftWheelCollider.transform.InverseTransformPoint (WH.point).y - RearLeftWheelCollider.radius) / RearLeftWheelCollider.suspensionDistance;

				Debug.DrawLine (WH.point, WH.point + (RearLeftWheelCollider.transform.up * (WH.force / rigid.mass)), extension <= 0.0f ? Color.magenta : Color.white); //suspensionfeedback
				Debug.DrawLine (WH.point, WH.point - (RearLeftWheelCollider.transform.forward * WH.forwardSlip), Color.green); //forward slip
				Debug.DrawLine (WH.point, WH.point - (RearLeftWheelCollider.transform.right * WH.sidewaysSlip), Color.red); //sideways slip
		} else
			RearLeftWheelTransform.transform.position = wheelPos - (RearLeftWheelCollider.transform.up * RearLeftWheelCollider.suspensionDistance) * transform.localScale.y;


		// Here the rotation is applied before this frame's spin is added, so the rear meshes show
		// the previous frame's angle, unlike the front ones.
		RearLeftWheelTransform.transform.rotation = RearLeftWheelCollider.transform.rotation
				* Quaternion.Euler ( rotationValueRL,0, RearLeftWheelCollider.transform.rotation.z);
		rotationValueRL += RearLeftWheelCollider.rpm * (6) * Time.deltaTime;



		wheelPos = RearRightWheelCollider.transform.TransformPoint (RearRightWheelCollider.center);
		RearRightWheelCollider.GetGroundHit (out WH);
		if (Physics.Raycast (wheelPos, -RearRightWheelCollider.transform.up, out hit, 
			(RearRightWheelCollider.suspensionDistance + RearRightWheelCollider.radius) * transform.localScale.y) && !hit.collider.isTrigger
			&& hit.transform.root != transform) {
				RearRightWheelTransform.transform.position = hit.point + (RearRightWheelCollider.transform.up * RearRightWheelCollider.radius) * transform.localScale.y;
				float extension = (-RearRightWheelCollider.transform.InverseTransformPoint (WH.point).y - RearRightWheelCollider.radius) / RearRightWheelCollider.suspensionDistance;

				Debug.DrawLine (WH.point, WH.point + (RearRightWheelCollider.transform.up * (WH.force / rigid.mass)), extension <= 0.0f ? Color.magenta : Color.white); //suspensionfeedback
				Debug.DrawLine (WH.point, WH.point - (RearRightWheelCollider.transform.forward * WH.forwardSlip), Color.green); //forward slip
				Debug.DrawLine (WH.point, WH.point - (RearRightWheelCollider.transform.right * WH.sidewaysSlip), Color.red); //sideways slip
		} else
			RearRightWheelTransform.transform.position = wheelPos - (RearRightWheelCollider.transform.up * RearRightWheelCollider.suspensionDistance) * transform.localScale.y;


		RearRightWheelTransform.transform.rotation = RearRightWheelCollider.transform.rotation
				* Quaternion.Euler ( rotationValueRR,0, RearRightWheelCollider.transform.rotation.z);
		rotationValueRR += RearRightWheelCollider.rpm * 6 * Time.deltaTime;

	}
}
