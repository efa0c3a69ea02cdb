/*
 * Lets touches drag and tilt the figure this component sits on. A touch that hits a body collider
 * tagged "Morfonios_up" claims the drag, and a second such touch during a drag claims the tilt.
 * Update walks all active touches each frame and switches on phase, using MoveTouchId and
 * RotateTouchId so only the claimed fingers move or tilt it. Pushing the drag into either outer
 * tenth of the screen hides FigureLeft and FigureRight and clears the flags on the
 * MusicAndKopritis found up the hierarchy.
 */
using UnityEngine;

public class MoveMorfonios : MonoBehaviour {
	public Sprite figureFace;
	public GameObject btnMusicPlay;
	/// <summary>
	/// -1 marks the drag as unclaimed; it is set back to -1 on end, cancel, or when the figure is
	/// hidden.
	/// </summary>
	int MoveTouchId = -1;
	int RotateTouchId = -1;
	private Vector3 target;
	public bool isMoving;
	public bool isRotating;
	public bool isVisible;
	private Vector3 movePosition;
	private Vector3 rotatePosition;
	public Rigidbody2D rb;
	public GameObject waist;
	private HingeJoint2D waistHingeJoint2D;

	private MoveWaist1 movewaist;
	public GameObject FigureLeft;
	public GameObject FigureRight;

	private MusicAndKopritis vanishFigure;

	void Start(){
		target = transform.position;
		// This overrides any Inspector-assigned body, and the same body turns kinematic when a
		// claimed finger lifts.
		rb = GetComponent<Rigidbody2D> ();
		movewaist = waist.GetComponent<MoveWaist1> ();
		// The tilt finger switches this hinge's limits and motor off on touch and back on when it
		// lifts.
		waistHingeJoint2D = waist.GetComponent<HingeJoint2D> ();
		// This searches this object, then its ancestors, and a match is needed because the vanish
		// branch writes its flags.
		vanishFigure = GetComponentInParent<MusicAndKopritis> ();

	}

	void Update(){
		int i = Input.touchCount;
		if(i>0){
			for(int j = 0;j<i;j++){
				Touch t = Input.GetTouch(j);
				switch (t.phase) {
				case TouchPhase.Began:
					// The zero-direction ray acts as a point query at the touch position, on the
					// "karagiozi_body" layer only.
					RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(t.position), Vector2.zero, Mathf.Infinity, 1 << LayerMask.NameToLayer("karagiozi_body"));
					if (hit && hit.transform.tag == "Morfonios_up") {
						// Every hit on the figure updates the music button's face, whether the
						// touch becomes drag or tilt.
						btnMusicPlay.GetComponent<CurrentFace> ().SetCurrentFace (figureFace);
						btnMusicPlay.GetComponent<CurrentFace> ().SetMorfoniosActive ();
						// A touch arriving while a drag is under way does not start a new drag; it
						// becomes the tilt finger.
						if (!isMoving) {
							MoveTouchId = t.fingerId;
							isMoving = true;
							movePosition = Camera.main.ScreenToWorldPoint(t.position);
						}

						else {
							isRotating = true;
							RotateTouchId = t.fingerId;
							// Turning off limits and motor keeps the joint out of the way while
							// the tilt sets the rotation.
							waistHingeJoint2D.useLimits = false;
							waistHingeJoint2D.useMotor = false;
							rotatePosition = Camera.main.ScreenToWorldPoint(t.position);
						}
					}
					break;
				case TouchPhase.Moved:
					if (MoveTouchId == t.fingerId) {
						// The figure hides when x falls below 10% or above 90% of screen width,
						// e.g. x = 50 on an 800-pixel screen.
						if (t.position.x < Screen.width * 0.1f || t.position.x > Screen.width * 0.9f) {
							FigureLeft.SetActive(false);
							FigureRight.SetActive(false);
							vanishFigure.setActive = false;
							vanishFigure.isVisible = false;
							// The hidden figure sees no Ended, so the drag ends here.
							isMoving = false;
							MoveTouchId = -1;
							// This break exits the switch, skipping the tilt check for this touch
							// in this frame.
							break;
						}
						target = Camera.main.ScreenToWorldPoint(t.position);
						// The z is kept from the current position so the figure stays at its
						// depth.
						target.z = transform.position.z;
						transform.position = target;

						isMoving = true;

					}
					if (RotateTouchId == t.fingerId) {
						Transform RotationParent = transform.parent;

						// Under "Morfonios_left" the figure leans +45 degrees about z, and under
						// "Morfonios_right" it leans -45. Because Slerp's t is 1, the result is
						// the target itself, a snap with no easing.
						if (RotationParent.tag == "Morfonios_left") {
							Quaternion target1 = Quaternion.Euler(0, 0, +45);
							transform.rotation = Quaternion.Slerp(transform.rotation, target1, 1);
						}
						if (RotationParent.tag == "Morfonios_right") {
							Quaternion target2 = Quaternion.Euler(0, 0, -45);
							transform.rotation = Quaternion.Slerp(transform.rotation, target2, 1);
						}



					}
					break;
				case TouchPhase.Stationary:
					// The tilt is reapplied while the drag finger is held still and a tilt finger
					// is active.
					if (MoveTouchId == t.fingerId) {
						if(isRotating){
							Transform RotationParent1 = transform.parent;
							if (RotationParent1.tag == "Morfonios_left") {
								Quaternion target1 = Quaternion.Euler(0, 0, +45);
								transform.rotation = Quaternion.Slerp(transform.rotation, target1, 1);
							}
							if (RotationParent1.tag == "Morfonios_right") {
								Quaternion target2 = Quaternion.Euler(0, 0, -45);
								transform.rotation = Quaternion.Slerp(transform.rotation, target2, 1);
							}
						}
					}

					break;
				// Each claimed finger that lifts clears its own claim, sets the body kinematic and
				// resets the rotation to zero.
				case TouchPhase.Ended:
					// Finger is up
					if (MoveTouchId == t.fingerId) {
						isMoving = false;
						MoveTouchId = -1;
						rb.isKinematic = true;
						transform.eulerAngles = new Vector3 (0, 0, 0);
					}
					if (RotateTouchId == t.fingerId) {
						isRotating = false;
						RotateTouchId = -1;
						rb.isKinematic = true;
						transform.eulerAngles = new Vector3 (0, 0, 0);
						// This re-enables the hinge constraints that were switched off when the
						// tilt began.
						waistHingeJoint2D.useLimits = true;
						waistHingeJoint2D.useMotor = true;
					}
					break;
				// Cancellation gets the same cleanup as Ended, so a lost touch cannot leave a
				// claim behind.
				case TouchPhase.Canceled:
					if (MoveTouchId == t.fingerId) {
						isMoving = false;
						MoveTouchId = -1;
						rb.isKinematic = true;
						transform.eulerAngles = new Vector3 (0, 0, 0);
					}
					if (RotateTouchId == t.fingerId) {
						isRotating = false;
						RotateTouchId = -1;
						rb.isKinematic = true;
						transform.eulerAngles = new Vector3 (0, 0, 0);
						waistHingeJoint2D.useLimits = true;
						waistHingeJoint2D.useMotor = true;
					}

					break;
				default:
					break;

				}
			}
		}

	}
}
