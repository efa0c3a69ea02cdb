/*
 * Lets touches drag and tilt the figure this component sits on. A touch that lands on a body
 * collider tagged "Mirigkikos_up" claims the drag. A second touch on it while the drag is under
 * way claims the tilt. Each frame Update routes every active touch by phase, and MoveTouchId and
 * RotateTouchId keep later phases acting only on the claimed fingers. Dragging into the outer
 * tenth of the screen hides the figure through FigureLeft, FigureRight and the MusicAndKopritis
 * flags found up the hierarchy.
 */
using UnityEngine;

public class MoveMirigkikos : MonoBehaviour {
	public Sprite figureFace;
	public GameObject btnMusicPlay;
	/// <summary>
	/// -1 means no finger holds the drag; it is set back to -1 when that finger ends, is cancelled
	/// or hides the figure.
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
		// This replaces any Rigidbody2D set in the Inspector with the one on this object, and that
		// body is made kinematic whenever a claimed finger lifts.
		rb = GetComponent<Rigidbody2D> ();
		movewaist = waist.GetComponent<MoveWaist1> ();
		// The waist hinge is loosened while a tilt finger is down and tightened again when it
		// lifts.
		waistHingeJoint2D = waist.GetComponent<HingeJoint2D> ();
		// GetComponentInParent checks this object first, then its ancestors; the vanish step
		// writes its flags, so one must exist there.
		vanishFigure = GetComponentInParent<MusicAndKopritis> ();

	}

	void Update(){
		int i = Input.touchCount;
		if(i>0){
			for(int j = 0;j<i;j++){
				Touch t = Input.GetTouch(j);
				switch (t.phase) {
				case TouchPhase.Began:
					// A zero direction makes the ray a point test at the touch's world position,
					// limited to the "karagiozi_body" layer.
					RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(t.position), Vector2.zero, Mathf.Infinity, 1 << LayerMask.NameToLayer("karagiozi_body"));
					if (hit && hit.transform.tag == "Mirigkikos_up") {
						// Any hit reports this figure's face to the CurrentFace on the music
						// button, before the drag-or-tilt choice is made.
						btnMusicPlay.GetComponent<CurrentFace> ().SetCurrentFace (figureFace);
						btnMusicPlay.GetComponent<CurrentFace> ().SetMirigkokosActive ();
						// The first touch on the figure drives the drag, and one that lands while
						// a drag is under way becomes the tilt finger.
						if (!isMoving) {
							MoveTouchId = t.fingerId;
							isMoving = true;
							movePosition = Camera.main.ScreenToWorldPoint(t.position);
						}

						else {
							isRotating = true;
							RotateTouchId = t.fingerId;
							// With limits and motor off, the joint does not act while the tilt
							// sets the rotation.
							waistHingeJoint2D.useLimits = false;
							waistHingeJoint2D.useMotor = false;
							rotatePosition = Camera.main.ScreenToWorldPoint(t.position);
						}
					}
					break;
				case TouchPhase.Moved:
					if (MoveTouchId == t.fingerId) {

						// This tests the outer tenth on either side: on a 1080-pixel-wide screen,
						// x below 108 or above 972 hides the figure.
						if (t.position.x < Screen.width * 0.1f || t.position.x > Screen.width * 0.9f) {
							FigureLeft.SetActive(false);
							FigureRight.SetActive(false);
							vanishFigure.setActive = false;
							vanishFigure.isVisible = false;
							// The hidden figure sees no Ended, so the drag ends here.
							isMoving = false;
							MoveTouchId = -1;
							// This break leaves the whole switch, so the tilt check below is
							// skipped for this touch in this frame.
							break;
						}	
						target = Camera.main.ScreenToWorldPoint(t.position);
						// Keeping the current z means only x and y follow the finger.
						target.z = transform.position.z;
						transform.position = target;
			
						isMoving = true;

					}
					if (RotateTouchId == t.fingerId) {
						Transform RotationParent = transform.parent;

						// The parent's tag picks the lean: +45 degrees about z under
						// "Mirigkikos_left", -45 under "Mirigkikos_right", and none under any
						// other tag. Slerp with t = 1 returns the target itself, so the rotation
						// snaps rather than eases.
						if (RotationParent.tag == "Mirigkikos_left") {
								Quaternion target1 = Quaternion.Euler(0, 0, +45);
								transform.rotation = Quaternion.Slerp(transform.rotation, target1, 1);
							}
						if (RotationParent.tag == "Mirigkikos_right") {
								Quaternion target2 = Quaternion.Euler(0, 0, -45);
								transform.rotation = Quaternion.Slerp(transform.rotation, target2, 1);
							}


								
					}
					break;
				case TouchPhase.Stationary:
					// While the drag finger rests and a tilt is active, the same lean is set again
					// each frame.
					if (MoveTouchId == t.fingerId) {
						if(isRotating){
							Transform RotationParent1 = transform.parent;
							if (RotationParent1.tag == "Mirigkikos_left") {
								Quaternion target1 = Quaternion.Euler(0, 0, +45);
								transform.rotation = Quaternion.Slerp(transform.rotation, target1, 1);
							}
							if (RotationParent1.tag == "Mirigkikos_right") {
								Quaternion target2 = Quaternion.Euler(0, 0, -45);
								transform.rotation = Quaternion.Slerp(transform.rotation, target2, 1);
							}
						}
					}

					break;
				// Both checks run, so an ending touch releases whichever claim it held, makes the
				// body kinematic and zeroes its rotation.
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
						// This restores the hinge constraints that were freed when the tilt began.
						waistHingeJoint2D.useLimits = true;
						waistHingeJoint2D.useMotor = true;
					}
					break;
				// A cancelled touch is cleared exactly like an ended one, so no claim stays on a
				// finger that will not report again.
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
