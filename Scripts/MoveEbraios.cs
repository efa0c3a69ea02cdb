/*
 * Lets a player drag one puppet figure with a finger and tilt it with a second finger, reading
 * Unity touches every frame. A touch that begins on a collider tagged Ebraios_up in the
 * karagiozi_body layer first sends the figure's face to the CurrentFace component on btnMusicPlay.
 * It then becomes the drag finger, or the rotate finger if a drag is already running. The two
 * finger ids and the isMoving and isRotating flags are the state that later touch phases read.
 * Dragging into the outer tenth of the screen hides both side figures and clears flags on the
 * parent MusicAndKopritis; lifting a finger snaps the figure upright.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MoveEbraios : MonoBehaviour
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
    /// Finger that drags the figure. The value -1 means no finger holds it, so Moved, Stationary,
    /// Ended and Canceled events from other fingers are ignored.
    /// </summary>
    int MoveTouchId = -1;
    /// <summary>
    /// Finger that tilts the figure. It is set only when another finger lands on the figure during
    /// a drag, and it is -1 when there is none.
    /// </summary>
    int RotateTouchId = -1;
    // Start is called before the first frame update
    void Start()
    {
        // Caches components once. The waist object must carry a HingeJoint2D, and an ancestor must
        // carry MusicAndKopritis, because later steps use both without checks.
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
                        // With a zero direction the ray is a point test at the touch's world
                        // position, and the bit mask limits it to colliders on the karagiozi_body
                        // layer.
                        RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(touch.position), Vector2.zero, Mathf.Infinity, 1 << LayerMask.NameToLayer("karagiozi_body"));
                        // Other figure scripts test the same layer, so this tag decides which
                        // figure the touch belongs to.
                        if (hit && hit.transform.tag == "Ebraios_up")
                        {
                            btnMusicPlay.GetComponent<CurrentFace>().SetCurrentFace(figureFace);
                            btnMusicPlay.GetComponent<CurrentFace>().SetEbraiosActive();
                            // The first finger on the figure drags it. Any later finger that lands
                            // while isMoving is true becomes the rotate finger and replaces an
                            // earlier one.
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
                                // Turning off the waist hinge's limits and motor lets the waist
                                // swing freely while the body is tilted. Both are turned back on
                                // when the rotate finger lifts.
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
                            // Edges are the outer tenth on each side. On a screen 1080 pixels
                            // wide, x below 108 or above 972 hides the figure instead of moving
                            // it.
                            if (touch.position.x < Screen.width * 0.10F || touch.position.x > Screen.width * 0.90F)
                            {
                                FigureLeft.SetActive(false);
                                FigureRight.SetActive(false);
                                vanishFigure.setActive = false;
                                vanishFigure.isVisible = false;
                                // The hidden figure sees no Ended, so the drag ends here.
                                isMoving = false;
                                MoveTouchId = -1;
                                // This break leaves the switch, so the rotate check below is
                                // skipped for this touch.
                                break;
                            }
                            Vector3 touchPosition = Camera.main.ScreenToWorldPoint(touch.position);
                            // The converted point carries a z from the camera, so the figure's own
                            // z is copied in to keep its depth unchanged.
                            touchPosition.z = transform.position.z;
                            transform.position = touchPosition;
                            isMoving = true;
                        }
                        // The tilt does not follow the finger's path. Any movement of the rotate
                        // finger just sets a fixed angle chosen by the parent's tag.
                        if (RotateTouchId == touch.fingerId)
                        {
                            Transform parent = transform.parent;
                            if (parent.tag == "Ebraios_left")
                            {
                                // With t = 1, Slerp returns the target, so the figure snaps at
                                // once to +45 degrees around z. A right-side parent gives -45, and
                                // a parent with neither tag leaves the rotation unchanged.
                                Quaternion toRotation = Quaternion.Euler(0, 0, 45);
                                transform.rotation = Quaternion.Slerp(transform.rotation, toRotation, 1);
                            }
                            else if (parent.tag == "Ebraios_right")
                            {
                                Quaternion toRotation = Quaternion.Euler(0, 0, -45);
                                transform.rotation = Quaternion.Slerp(transform.rotation, toRotation, 1);
                            }
                            
                        }
                        break;

                    //if touch stationary
                    case TouchPhase.Stationary:
                        // While a rotate finger is active, a still drag finger reapplies the same
                        // tilt each frame, so the angle holds even when the rotate finger is not
                        // moving.
                        if (MoveTouchId == touch.fingerId)
                        {
                            if (isRotating)
                            {
                                Transform parent = transform.parent;
                                if (parent.tag == "Ebraios_left")
                                {
                                    Quaternion toRotation = Quaternion.Euler(0, 0, 45);
                                    transform.rotation = Quaternion.Slerp(transform.rotation, toRotation, 1);
                                }
                                else if (parent.tag == "Ebraios_right")
                                {
                                    Quaternion toRotation = Quaternion.Euler(0, 0, -45);
                                    transform.rotation = Quaternion.Slerp(transform.rotation, toRotation, 1);
                                }
                            } 
                        }
                        break;

                    //touch has ended
                    case TouchPhase.Ended:
                        // Lifting the drag finger clears the drag, makes the rigidbody kinematic
                        // so physics no longer moves the figure, and resets it upright.
                        if (MoveTouchId == touch.fingerId)
                        {
                            isMoving = false;
                            MoveTouchId = -1;
                            rb.isKinematic = true;
                            transform.eulerAngles = new Vector3(0, 0, 0);
                        }
                        // Lifting the rotate finger also restores the hinge limits and motor that
                        // were turned off when the tilt began.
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
                        // A cancelled touch gets the same cleanup as a lifted one, so the figure
                        // is not left in a drag or a tilt.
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
