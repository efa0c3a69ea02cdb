/*
 * Handles touch control of one puppet figure: dragging with the first finger that lands on it, and
 * tilting with a second finger. Update sorts each touch by phase. A Began touch that hits a
 * Kopritis_up collider on the karagiozi_body layer tells CurrentFace on btnMusicPlay which face
 * and figure are active, then claims the drag or rotate role. Later phases act only on the stored
 * fingerIds, using isMoving and isRotating. An edge drag hides the side figures and clears flags
 * on the parent MusicAndKopritis, and lifting a finger restores an upright, kinematic figure.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MoveKopritis : MonoBehaviour
{
    public Sprite figureFace;
    public GameObject btnMusicPlay;
    private Vector3 target;
    public bool isMoving = false; // boolean to know if the player is moving
    public bool isRotating = false;
    public bool isVisible = false;
    private Vector3 movePosition; // movement position
    private Vector3 rotatePosition; // rotate position
    public Rigidbody2D rb; // the player's rigidbody
    public GameObject waist; // the waist object
    private HingeJoint2D waistHingeJoint2D; // the waist's hingeJoint
    private MoveWaist1 movewaist; // reference to the waist's motion script
    public GameObject FigureLeft;
    public GameObject FigureRight;
    private MusicAndKopritis vanishFigure;

    /// <summary>
    /// The drag finger's id. The value -1 stands for none and matches no real touch.
    /// </summary>
    int MoveTouchId = -1;
    /// <summary>
    /// The tilt finger's id, or -1 if no second finger has landed during a drag.
    /// </summary>
    int RotateTouchId = -1;
    // Start is called before the first frame update
    void Start()
    {
        // Caches components once. The waist must carry a HingeJoint2D and an ancestor must carry
        // MusicAndKopritis, because Update uses both without null checks.
        target = transform.position;
        rb = GetComponent<Rigidbody2D>();
        movewaist = waist.GetComponent<MoveWaist1>();
        waistHingeJoint2D = waist.GetComponent<HingeJoint2D>();
        vanishFigure = GetComponentInParent<MusicAndKopritis>();
    }

    // Update is called once per frame
    void Update()
    {
        //----------------------TOUCH-------------------------
        int i = 0;
        int touchCount = Input.touchCount;
        if (touchCount > 0)
        {

            for (i = 0; i < touchCount; i++)
            {
                Touch touch = Input.GetTouch(i); //get the touch

                switch (touch.phase)
                {
                    //if touch started
                    case TouchPhase.Began:
                        // Casting with Vector2.zero checks only the point under the finger, and
                        // the layer mask limits hits to karagiozi_body.
                        RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(touch.position), Vector2.zero, Mathf.Infinity, 1 << LayerMask.NameToLayer("karagiozi_body"));
                        // Only the Kopritis_up tag counts, since other figures' colliders share
                        // the layer.
                        if (hit && hit.transform.tag == "Kopritis_up")
                        {
                            btnMusicPlay.GetComponent<CurrentFace>().SetCurrentFace(figureFace);
                            btnMusicPlay.GetComponent<CurrentFace>().SetKopritisActive();
                            // The first finger on the figure claims the drag. A finger that lands
                            // during a drag claims the tilt instead.
                            if (isMoving == false)
                            {
                                MoveTouchId = touch.fingerId;
                                isMoving = true;
                                movePosition = Camera.main.ScreenToWorldPoint(touch.position);
                            }
                            else
                            {
                                isRotating = true;
                                RotateTouchId = touch.fingerId;
                                // Turning off the hinge's limits and motor lets the waist swing
                                // freely during the tilt. They are restored when that finger ends.
                                waistHingeJoint2D.useLimits = false;
                                waistHingeJoint2D.useMotor = false;
                                rotatePosition = Camera.main.ScreenToWorldPoint(touch.position);
                            }

                        }
                        break;
                    //if touch moving
                    case TouchPhase.Moved:
                        if (MoveTouchId == touch.fingerId)
                        {
                            // The left bound is Screen.width × 0.10 and the right bound is × 0.90;
                            // at width 800 these are 80 and 720. A drag beyond them hides the
                            // figure.
                            if (touch.position.x < Screen.width * 0.10F || touch.position.x > Screen.width * 0.90F)
                            {
                                FigureLeft.SetActive(false);
                                FigureRight.SetActive(false);
                                vanishFigure.setActive = false;
                                vanishFigure.isVisible = false;
                                // The hidden figure sees no Ended, so the drag ends here.
                                isMoving = false;
                                MoveTouchId = -1;
                                // This break ends the switch for this touch, so the rotate check
                                // below does not run.
                                break;
                            }
                            Vector3 touchPosition = Camera.main.ScreenToWorldPoint(touch.position);
                            // The figure keeps its own z, so the z taken from the camera
                            // conversion does not shift its depth.
                            touchPosition.z = transform.position.z;
                            transform.position = touchPosition;
                            isMoving = true;
                        }
                        // Moving the rotate finger only triggers a fixed tilt chosen from the
                        // parent's tag; its position is ignored.
                        if (RotateTouchId == touch.fingerId)
                        {
                            Transform parent = transform.parent;
                            if (parent.tag == "Kopritis_left")
                            {
                                Quaternion toRotation = Quaternion.Euler(0, 0, 45);
                                // Slerp with t = 1 gives toRotation directly: +45 degrees for a
                                // left parent and -45 for a right one, applied at once.
                                transform.rotation = Quaternion.Slerp(transform.rotation, toRotation, 1);
                            }
                            else if (parent.tag == "Kopritis_right")
                            {
                                Quaternion toRotation = Quaternion.Euler(0, 0, -45);
                                transform.rotation = Quaternion.Slerp(transform.rotation, toRotation, 1);
                            }

                        }
                        break;

                    //if touch stationary
                    case TouchPhase.Stationary:
                        // A resting drag finger re-sets the tilt each frame while isRotating is
                        // true.
                        if (MoveTouchId == touch.fingerId)
                        {
                            if (isRotating)
                            {
                                Transform parent = transform.parent;
                                if (parent.tag == "Kopritis_left")
                                {
                                    Quaternion toRotation = Quaternion.Euler(0, 0, 45);
                                    transform.rotation = Quaternion.Slerp(transform.rotation, toRotation, 1);
                                }
                                else if (parent.tag == "Kopritis_right")
                                {
                                    Quaternion toRotation = Quaternion.Euler(0, 0, -45);
                                    transform.rotation = Quaternion.Slerp(transform.rotation, toRotation, 1);
                                }
                            }
                        }
                        break;

                    //touch has ended
                    case TouchPhase.Ended:
                        // The drag ends with the rigidbody kinematic and the rotation reset to
                        // zero.
                        if (MoveTouchId == touch.fingerId)
                        {
                            isMoving = false;
                            MoveTouchId = -1;
                            rb.isKinematic = true;
                            transform.eulerAngles = new Vector3(0, 0, 0);
                        }
                        // Ending the tilt turns the hinge's limits and motor back on.
                        if (RotateTouchId == touch.fingerId)
                        {
                            isRotating = false;
                            RotateTouchId = -1;
                            rb.isKinematic = true;
                            transform.eulerAngles = new Vector3(0, 0, 0);
                            waistHingeJoint2D.useLimits = true;
                            waistHingeJoint2D.useMotor = true;
                        }
                        break;

                    //touch has been cancelled
                    case TouchPhase.Canceled:
                        // Cancellation runs the same reset as Ended.
                        if (MoveTouchId == touch.fingerId)
                        {
                            isMoving = false;
                            MoveTouchId = -1;
                            rb.isKinematic = true;
                            transform.eulerAngles = new Vector3(0, 0, 0);
                        }
                        if (RotateTouchId == touch.fingerId)
                        {
                            isRotating = false;
                            RotateTouchId = -1;
                            rb.isKinematic = true;
                            transform.eulerAngles = new Vector3(0, 0, 0);
                            waistHingeJoint2D.useLimits = true;
                            waistHingeJoint2D.useMotor = true;
                        }
                        break;
                }
            }
        }
    }
}
