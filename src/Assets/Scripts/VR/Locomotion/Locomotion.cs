using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// VR player movement and teleport 
/// </summary>
public class Locomotion : MonoBehaviour
{
	#region Fields
	/// <summary>
	/// Aiming point where raycast is hitting
	/// </summary>
	private Vector3 aimingPoint;

	/// <summary>
	/// Position of the teleport target
	/// </summary>
	private Vector3 _teleportPos;

	/// <summary>
	/// Movement vector
	/// </summary>
	private Vector2 input;

	/// <summary>
	/// Rigidbody component of the player
	/// </summary>
	private Rigidbody rb;

	/// <summary>
	/// Teleport sound
	/// </summary>
	private AudioSource teleportSound;

	/// <summary>
	/// Flag to check if player using aletranative movement/teleport
	/// </summary>
	[SerializeField] private bool usingAlternativeMovement;

	/// <summary>
	/// VR camera
	/// </summary>
	[SerializeField] private Camera vrCamera;

	/// <summary>
	/// Bool to check if player is locked in assigned spot for some reason
	/// </summary>
	private bool isLocked;

	/// <summary>
	/// Tablet object component
	/// </summary>
	private TabletVR tablet;

	// teleport line component
	private TeleportLine _teleportLine;
	// teleport pointer object
	[SerializeField]GameObject _teleportPointer;
	// pointer material component
	private Material _pointerMaterial;
	// flag to check if player is using teleporting
	public bool _teleporting;
	// flag to check if new teleport position is valid target
	private bool _teleportableArea;
	// flag to check if player can teleport
	private bool _canTeleport = true;
	// OVRScreenFade component, this is used for blackout screen when player teleporting
	private OVRScreenFade _screenFade;

	#endregion

	#region Properties
	public bool UsingAlternativeMovement { get => usingAlternativeMovement; set => usingAlternativeMovement = value; }
	public bool IsLocked { get => isLocked; set => isLocked = value; }
	#endregion

	private void Start()
	{
		// Get components from scene
		_teleportLine = FindObjectOfType<TeleportLine>();
		_screenFade = FindObjectOfType<OVRScreenFade>();
		teleportSound = GetComponent<AudioSource>();
		rb = GetComponent<Rigidbody>();
		
		tablet = FindObjectOfType<TabletVR>();
		_pointerMaterial = _teleportPointer.GetComponentInChildren<Renderer>().material;
		_teleportPos = transform.position;
	}


	private void Update()
	{
		// While the tablet is active, nothing here updates: not the kinematic state, movement, or
		// teleport visuals.
		if (tablet.IsActive) return;

		if (isLocked)
		{
			// Kinematic keeps physics from moving a locked player. It is cleared on the first
			// unlocked frame.
			rb.isKinematic = true;
			return;
		}
		else
			rb.isKinematic = false;

		// False means teleport aiming. True means stick movement with teleport visuals hidden.
		if (!usingAlternativeMovement)
			GetTeleportLocation();
		else
		{
			UpdateTeleportVisuals(false);
			MovePlayer();
		}
	}

	/// <summary>
	/// Get new teleport location from vr controllers
	/// </summary>
	private void GetTeleportLocation()
	{
		// Pushing the primary stick forward past 0.5 aims. Dropping below 0.5 is what triggers the
		// teleport.
		if (VRControls.instance.StickPrimary.y >= 0.5f)
		{
			if (_canTeleport)
			{
				_teleporting = true;
				RaycastHit hit;

				// Raycast controller direction
				var upTilt = Vector3.Dot(VRControls.instance.RotPrimary * Vector3.forward, Vector3.up);
				// Adds the controller's vertical tilt again, which steepens the aim. A forward
				// vector with y 0.5 becomes y 1.0 before normalizing, about 0.76 after.
				Vector3 dir = Vector3.Normalize((VRControls.instance.RotPrimary * Vector3.forward) + (upTilt * Vector3.up));

				// The direct aim reaches at most 25 units.
				if (Physics.Raycast(VRControls.instance.PosPrimary, dir, out hit, 25f))
				{
					aimingPoint = hit.point;
				}
				// If there's no rought then make new raycast lower from player to get target position
				else if (Physics.Raycast(transform.position + dir * 25f, Vector3.down, out hit, 100f))
				{
					aimingPoint = hit.point;
				}

				// Sets the pointer colour and eases the target as a side effect.
				_teleportableArea=SamplePosition(aimingPoint);
				UpdateTeleportVisuals(true);
			}

		}
		else
		{
			// A teleport happens only on release, and only after aiming while allowed at a valid
			// spot.
			if (_teleporting && _canTeleport && _teleportableArea)
				StartCoroutine(TeleportToNewLocation());
			else
			{
				_teleporting = false;
			}

			UpdateTeleportVisuals(false);
		}
	}

	/// <summary>
	/// Move player with VR controllers
	/// </summary>
	private void MovePlayer()
	{
		// Get input
		input = VRControls.instance.StickSecondary;

		// Get VR camera rotation around the vertical axis
		Quaternion heading = vrCamera.transform.rotation;
		// Zeroing x and z, then normalizing, leaves only rotation about the vertical axis, so
		// looking up or down does not tilt movement.
		heading.x = heading.z = 0f;
		heading = Quaternion.Normalize(heading);

		// Build movement vector based on current vr camera rotation
		Vector3 velocity = heading * Vector3.forward * input.y + heading * Vector3.right * input.x;
		// Keeps gravity's vertical velocity. There is no speed factor, so a full stick gives 1
		// unit per second.
		velocity.y = rb.velocity.y;

		// Add movement vector into rigidbody
		rb.velocity = velocity;
	}


	/// <summary>
	/// Check if target teleport location is valid position
	/// </summary>
	/// <param name="position">New position</param>
	/// <returns>Bool that stated if target position is valid or not</returns>
	private bool SamplePosition(Vector3 position)
	{
		NavMeshHit hit;

		// Accepts NavMesh within 1 unit of the aimed point, on any area.
		if(NavMesh.SamplePosition(position, out hit , 1, NavMesh.AllAreas))
        {
			//Valid with green texture
			_pointerMaterial.SetInt("_isValidPosition", 1);
			// The target moves 25% toward the NavMesh point per call. The teleport uses this
			// smoothed position, not hit.position.
			_teleportPos = Vector3.Lerp(_teleportPos, hit.position, 0.25f);
			return true;
		}
        else
        {
			//Invalid with red texture
			_pointerMaterial.SetInt("_isValidPosition", 0);
			// On an invalid spot, the target drifts back toward the player.
			_teleportPos = Vector3.Lerp(_teleportPos, transform.position, 0.25f);
			return false;
		}
	}

	/// <summary>
	/// Update teleportation visuals
	/// </summary>
	/// <param name="visible">Bool that stated if visuals are visible or not</param>
	private void UpdateTeleportVisuals(bool visible)
	{
		if (visible)
		{
			// Get points
			Vector3 pos = VRControls.instance.PosPrimary;
			Vector3 mid = (pos + _teleportPos) / 2;

			// Get mid point and height
			mid.y = pos.y + (_teleportPos.y - transform.position.y);
			// Arc height example: hand y 1.5, player and target y 0. Mid.y is 1.5, then clamped
			// between 1.75 and 10, giving 1.75.
			mid.y = Mathf.Clamp(mid.y, (pos.y + _teleportPos.y) / 2 + 1, _teleportPos.y + 10);

			// Generate curve and draw it as a line from user hand
			List<Vector3> points = BezierCurve.GenerateCurve(pos, mid, _teleportPos, 10);
			_teleportLine.SetPoints(points.ToArray());
			_teleportLine.gameObject.SetActive(true);

			// Update teleport goal visuals(pointer)
			_teleportPointer.transform.position = _teleportPos;
			_teleportPointer.SetActive(true);
		}
		else
		{
			_teleportLine.gameObject.SetActive(false);
			_teleportPointer.SetActive(false);
		}
	}

	/// <summary>
	/// Teleport player new location
	/// </summary>
	/// <returns>Returns time when player is teleported in new location</returns>
	private IEnumerator TeleportToNewLocation()
	{
		// Both flags are cleared first, so no new aim or teleport starts while this runs.
		_teleporting = false;
		_canTeleport = false;

		_screenFade.fadeTime = 0.35f;
		_screenFade.fadeColor = Color.black;
		_screenFade.FadeOut();

		if (teleportSound != null)
		{
			teleportSound.Play();
		}

		// The 0.5 s wait outlasts the 0.35 s fade, so the move happens while the screen is dark.
		yield return new WaitForSeconds(0.5f);

		transform.position = _teleportPos;

		_screenFade.FadeIn();

		//Prevent spamming teleport
		yield return new WaitForSeconds(0.35f);
		_canTeleport = true;
	}

	/// <summary>
	/// Call new teleport location coroutine
	/// </summary>
	/// <param name="newTransform">New transfrom where player is teleported</param>
	public void StartTeleport(Transform newTransform)
	{
		// Starts regardless of _canTeleport.
		StartCoroutine(TeleportToNewLocation(newTransform));
	}

	/// <summary>
	/// Teleport player new location
	/// </summary>
	/// <returns>Returns time when player is teleported in new location</returns>
	private IEnumerator TeleportToNewLocation(Transform newTransform)
	{
		_teleporting = false;
		_canTeleport = false;

		_screenFade.fadeTime = 0.35f;
		_screenFade.fadeColor = Color.black;
		_screenFade.FadeOut();

		if (teleportSound != null)
		{
			teleportSound.Play();
		}

		yield return new WaitForSeconds(0.5f);

		transform.position = newTransform.position;
		// Unlike the aimed teleport, this also copies the target's rotation.
		transform.rotation = newTransform.rotation;

		_screenFade.FadeIn();

		//Prevent spamming teleport
		yield return new WaitForSeconds(0.35f);
		_canTeleport = true;
	}
}
