/*
 * Lets touches drag and tilt the figure this component sits on. A touch landing on a body collider
 * tagged "MparmpaGiorgos_up" claims the drag, and a further one during the drag claims the tilt.
 * Each frame Update handles every touch by phase, and MoveTouchId and RotateTouchId tie the Moved,
 * Stationary, Ended and Canceled handling to the fingers that claimed. Dragging into the outer
 * tenth of the screen hides FigureLeft and FigureRight and clears the flags of the
 * MusicAndKopritis up the hierarchy.
 */
using UnityEngine;

public class MoveMparmpaGiorgos : MonoBehaviour {
	public Sprite figureFace;
	public GameObject btnMusicPlay;
	/// <summary>
	/// -1 means no finger holds the drag; every path that ends a drag writes -1 back.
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
		// The body on this object replaces any Inspector assignment and is made kinematic when a
		// claimed finger lifts.
		rb = GetComponent<Rigidbody2D> ();
		movewaist = waist.GetComponent<MoveWaist1> ();
		// The tilt loosens this hinge and the end of the tilt tightens it again.
		waistHingeJoint2D = waist.GetComponent<HingeJoint2D> ();
		// The lookup starts at this object and climbs its parents, and it must succeed because the
		// vanish branch writes to the result.
		vanishFigure = GetComponentInParent<MusicAndKopritis> ();

	}

	void Update(){
		int i = Input.touchCount;
		if(i>0){
			for(int j = 0;j<i;j++){
				Touch t = Input.GetTouch(j);
				switch (t.phase) {
				case TouchPhase.Began:
					// With a zero direction the raycast only tests the touch point, on the
					// "karagiozi_body" layer.
					RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(t.position), Vector2.zero, Mathf.Infinity, 1 << LayerMask.NameToLayer("karagiozi_body"));
					if (hit && hit.transform.tag == "MparmpaGiorgos_up") {
						// Reporting the face happens on every hit, before the touch is sorted into
						// drag or tilt.
						btnMusicPlay.GetComponent<CurrentFace> ().SetCurrentFace (figureFace);
						btnMusicPlay.GetComponent<CurrentFace> ().SetMparmpaGiorgosActive ();
						// Only a touch that starts with no drag in progress claims the drag; a
						// later one becomes the tilt finger.
						if (!isMoving) {
							MoveTouchId = t.fingerId;
							isMoving = true;
							movePosition = Camera.main.ScreenToWorldPoint(t.position);
						}

						else {
							isRotating = true;
							RotateTouchId = t.fingerId;
							// The joint's limits and motor stay off for as long as the tilt finger
							// is down.
							waistHingeJoint2D.useLimits = false;
							waistHingeJoint2D.useMotor = false;
							rotatePosition = Camera.main.ScreenToWorldPoint(t.position);
						}
					}
					break;
				case TouchPhase.Moved:
					if (MoveTouchId == t.fingerId) {
						// The figure hides in the outer 10% on either side; on a 1280-pixel screen
						// that is x under 128 or over 1152.
						if (t.position.x < Screen.width * 0.1f || t.position.x > Screen.width * 0.9f) {
							FigureLeft.SetActive(false);
							FigureRight.SetActive(false);
							vanishFigure.setActive = false;
							vanishFigure.isVisible = false;
							// The hidden figure sees no Ended, so the drag ends here.
							isMoving = false;
							MoveTouchId = -1;
							// This leaves the switch, so a drag that hid the figure skips the tilt
							// check in this frame.
							break;
						}
						target = Camera.main.ScreenToWorldPoint(t.position);
						// Only x and y follow the finger; depth stays as it was.
						target.z = transform.position.z;
						transform.position = target;

						isMoving = true;

					}
					if (RotateTouchId == t.fingerId) {
						Transform RotationParent = transform.parent;

						// The parent's tag decides the lean: +45 degrees about z for
						// "MparmpaGiorgos_left" and -45 for "MparmpaGiorgos_right". Slerp at t = 1
						// yields the target outright, so the figure snaps to it.
						if (RotationParent.tag == "MparmpaGiorgos_left") {
							Quaternion target1 = Quaternion.Euler(0, 0, +45);
							transform.rotation = Quaternion.Slerp(transform.rotation, target1, 1);
						}
						if (RotationParent.tag == "MparmpaGiorgos_right") {
							Quaternion target2 = Quaternion.Euler(0, 0, -45);
							transform.rotation = Quaternion.Slerp(transform.rotation, target2, 1);
						}



					}
					break;
				case TouchPhase.Stationary:
					// A resting drag finger reapplies the lean each frame while a tilt is active.
					if (MoveTouchId == t.fingerId) {
						if(isRotating){
							Transform RotationParent1 = transform.parent;
							if (RotationParent1.tag == "MparmpaGiorgos_left") {
								Quaternion target1 = Quaternion.Euler(0, 0, +45);
								transform.rotation = Quaternion.Slerp(transform.rotation, target1, 1);
							}
							if (RotationParent1.tag == "MparmpaGiorgos_right") {
								Quaternion target2 = Quaternion.Euler(0, 0, -45);
								transform.rotation = Quaternion.Slerp(transform.rotation, target2, 1);
							}
						}
					}

					break;
				// Drag and tilt are checked separately, and each clears its own claim, sets the
				// body kinematic and zeroes the rotation.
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
						// This puts back the hinge constraints that were dropped when the tilt
						// began.
						waistHingeJoint2D.useLimits = true;
						waistHingeJoint2D.useMotor = true;
					}
					break;
				// Canceled gets the same cleanup as Ended, so claims cannot outlive their fingers.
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
