/*
 * Lets touches drag and tilt the figure this component sits on. A touch hitting a body collider
 * tagged "Mpeis_up" claims the drag, and another such touch during the drag claims the tilt.
 * Update loops over all touches each frame and uses MoveTouchId and RotateTouchId so that later
 * phases affect only the claiming fingers. Unlike the sibling scripts, the vanish step here writes
 * its flags to a MoveAndRotateMpei found up the hierarchy, while also deactivating FigureLeft and
 * FigureRight.
 */
using UnityEngine;

public class MoveMpei : MonoBehaviour {
	public Sprite figureFace;
	public GameObject btnMusicPlay;
	/// <summary>
	/// -1 stands for no drag finger, and it is restored on end, cancel and vanish.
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
	public GameObject FigureLeft;
	public GameObject FigureRight;

	private HingeJoint2D waistHingeJoint2D;
	private MoveWaist1 movewaist;
	private MoveAndRotateMpei vanishFigure;
	void Start(){
		target = transform.position;
		// This replaces any Inspector-set body with this object's own, which turns kinematic when
		// a claimed finger lifts.
		rb = GetComponent<Rigidbody2D> ();
		movewaist = waist.GetComponent<MoveWaist1> ();
		// This hinge is relaxed during a tilt and constrained again when the tilt finger lifts.
		waistHingeJoint2D = waist.GetComponent<HingeJoint2D> ();
		// The search covers this object and then its parents, and a result is required because the
		// vanish branch assigns its fields.
		vanishFigure = GetComponentInParent<MoveAndRotateMpei> ();
	}

	void Update(){

		int i = Input.touchCount;
		if(i>0){
			for(int j = 0;j<i;j++){
				Touch t = Input.GetTouch(j);
				switch (t.phase) {
				case TouchPhase.Began:
					// The ray has a zero direction, so it checks just the touch point against the
					// "karagiozi_body" layer.
					RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(t.position), Vector2.zero, Mathf.Infinity, 1 << LayerMask.NameToLayer("karagiozi_body"));
					if (hit && hit.transform.tag == "Mpeis_up") {
						// The music button is told this figure's face on every hit, before the
						// drag-or-tilt branch.
						btnMusicPlay.GetComponent<CurrentFace> ().SetCurrentFace (figureFace);
						btnMusicPlay.GetComponent<CurrentFace> ().SetMpeisActive ();
						// A touch that arrives during a drag becomes the tilt finger and does not
						// restart the drag.
						if (!isMoving) {
							MoveTouchId = t.fingerId;
							isMoving = true;
							movePosition = Camera.main.ScreenToWorldPoint(t.position);
						}

						else {
							isRotating = true;
							RotateTouchId = t.fingerId;
							// The hinge's limits and motor are turned off so the joint does not
							// act while the rotation is set directly.
							waistHingeJoint2D.useLimits = false;
							waistHingeJoint2D.useMotor = false;
							rotatePosition = Camera.main.ScreenToWorldPoint(t.position);
						}
					}
					break;
				case TouchPhase.Moved:
					if (MoveTouchId == t.fingerId) {
						// For example, with a 1000-pixel-wide screen, x below 100 or above 900
						// hides the figure.
						if (t.position.x < Screen.width * 0.1f || t.position.x > Screen.width * 0.9f) {
							FigureLeft.SetActive(false);
							FigureRight.SetActive(false);
							vanishFigure.setActive = false;
							vanishFigure.isVisible = false;
							// The hidden figure sees no Ended, so the drag ends here.
							isMoving = false;
							MoveTouchId = -1;
							// This break exits the switch, so the tilt check is skipped for this
							// touch in this frame.
							break;
						}
						target = Camera.main.ScreenToWorldPoint(t.position);
						// The current z is kept, so the figure moves only in x and y.
						target.z = transform.position.z;
						transform.position = target;

						isMoving = true;

					}
					if (RotateTouchId == t.fingerId) {
						Transform RotationParent = transform.parent;

						// The lean is +45 degrees about z under a "Mpeis_left" parent, -45 under
						// "Mpeis_right", and none otherwise. Slerp with t = 1 gives the target
						// rotation outright, with no easing.
						if (RotationParent.tag == "Mpeis_left") {
							Quaternion target1 = Quaternion.Euler(0, 0, +45);
							transform.rotation = Quaternion.Slerp(transform.rotation, target1, 1);
						}
						if (RotationParent.tag == "Mpeis_right") {
							Quaternion target2 = Quaternion.Euler(0, 0, -45);
							transform.rotation = Quaternion.Slerp(transform.rotation, target2, 1);
						}



					}
					break;
				case TouchPhase.Stationary:
					// While the drag finger stays still and a tilt is active, the lean is
					// reapplied each frame.
					if (MoveTouchId == t.fingerId) {
						if(isRotating){
							Transform RotationParent1 = transform.parent;
							if (RotationParent1.tag == "Mpeis_left") {
								Quaternion target1 = Quaternion.Euler(0, 0, +45);
								transform.rotation = Quaternion.Slerp(transform.rotation, target1, 1);
							}
							if (RotationParent1.tag == "Mpeis_right") {
								Quaternion target2 = Quaternion.Euler(0, 0, -45);
								transform.rotation = Quaternion.Slerp(transform.rotation, target2, 1);
							}
						}
					}

					break;
				// Each claim is checked on its own, and whichever one the lifting finger held is
				// cleared, the body made kinematic and the rotation zeroed.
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
						// This turns back on the hinge constraints that were switched off at the
						// start of the tilt.
						waistHingeJoint2D.useLimits = true;
						waistHingeJoint2D.useMotor = true;
					}
					break;
				// Canceled touches get the same reset as Ended, so no claim is left on a finger
				// that is gone.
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
