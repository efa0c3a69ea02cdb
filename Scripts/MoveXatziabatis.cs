/*
 * Lets touches drag and tilt the figure whose upper body is tagged Xatziabatis_up. Each frame,
 * Update goes through every touch by phase. A Began on that body sets the CurrentFace on
 * btnMusicPlay to this figure's face. The first finger claims the drag and a later one claims the
 * tilt. Moved touches make the figure follow the drag finger or snap the tilt to ±45 degrees.
 * Ended or Canceled releases the finger, makes the body kinematic and stands it upright.
 */
using UnityEngine;

public class MoveXatziabatis : MonoBehaviour
{
    /// <summary>
    /// Sprite passed to CurrentFace.SetCurrentFace whenever a touch lands on this figure.
    /// </summary>
    public Sprite figureFace;
    public GameObject btnMusicPlay;
    Vector3 target = new Vector3();
    /// <summary>
    /// Set during a drag; while it is set, a further Began on the figure starts a tilt instead.
    /// </summary>
    public bool isMoving = false;
    public bool isRotating = false;
    public bool isVisible = false;
    private Vector3 movePosition = new Vector3(0, 0, 0);
    private Vector3 rotatePosition = new Vector3(0, 0, 0);
    public Rigidbody2D rb;
    public GameObject waist;
    /// <summary>
    /// Waist hinge, freed when a tilt begins and restored when the tilt finger is released.
    /// </summary>
    private HingeJoint2D waistHingeJoint2D;
    private MoveWaist1 movewaist;
    /// <summary>
    /// The two facing variants, both hidden when the drag reaches a side band.
    /// </summary>
    public GameObject FigureLeft;
    public GameObject FigureRight;
    /// <summary>
    /// MusicAndKopritis on this object or an ancestor; its flags are cleared without a null check
    /// when the figure leaves the screen.
    /// </summary>
    private MusicAndKopritis vanishFigure;
    /// <summary>
    /// fingerId of the drag finger, or -1 when no drag is running.
    /// </summary>
    private int MoveTouchId = -1;
    /// <summary>
    /// fingerId of the tilt finger, or -1 when no tilt is running.
    /// </summary>
    private int RotateTouchId = -1;

    // Use this for initialization
    void Start()
    {
        target = this.transform.position;
        rb = this.GetComponent<Rigidbody2D>();
        movewaist = waist.GetComponent<MoveWaist1>();
        waistHingeJoint2D = waist.GetComponent<HingeJoint2D>();
        // The lookup starts at this object and then searches its parents.
        vanishFigure = GetComponentInParent<MusicAndKopritis>();
    }

    // Update is called once per frame
    void Update()
    {
        // Check if there is a touch
        int i = Input.touchCount;
        if (i > 0)
        {
            for (int j = 0; j < i; j++)
            {
                // Each touch is processed separately, so two fingers can drag and tilt in one
                // frame.
                Touch touch = Input.GetTouch(j);

                switch (touch.phase)
                {
                    // Record inital touch position.
                    case TouchPhase.Began:
                        // A zero direction makes this a point test at the touch; the layer mask
                        // keeps it to the figure bodies.
                        RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(touch.position), Vector2.zero, Mathf.Infinity, 1 << LayerMask.NameToLayer("karagiozi_body"));
                        {
                            // The hit tests false when nothing was struck, so hit.transform is
                            // touched only on a hit.
                            if (hit && hit.transform.tag == "Xatziabatis_up")
                            {
                                btnMusicPlay.GetComponent<CurrentFace>().SetCurrentFace(figureFace);
                                btnMusicPlay.GetComponent<CurrentFace>().SetXatziabatisActive();
                                // With no drag running, this finger drags; otherwise it tilts and
                                // frees the waist hinge.
                                if (!isMoving)
                                {
                                    MoveTouchId = touch.fingerId;
                                    isMoving = true;
                                    movePosition = Camera.main.ScreenToWorldPoint(touch.position);
                                }
                                else
                                {
                                    isRotating = true;
                                    RotateTouchId = touch.fingerId;
                                    waistHingeJoint2D.useLimits = false;
                                    waistHingeJoint2D.useMotor = false;
                                    rotatePosition = Camera.main.ScreenToWorldPoint(touch.position);
                                }
                            }
                        }
                        break;
                    case TouchPhase.Moved:
                        // Only the drag finger moves the figure; any other finger goes on to the
                        // tilt check.
                        if (MoveTouchId == touch.fingerId)
                        {
                            // check if figure is out of screen
                            if (touch.position.x < Screen.width * 0.1f || touch.position.x > Screen.width * 0.9f)
                            {
                                // Entered when the finger is in the outer tenth on either side; on
                                // a 720-wide screen that is x < 72 or x > 648.
                                FigureLeft.SetActive(false);
                                FigureRight.SetActive(false);
                                // Clearing these flags lets MusicAndKopritis place the
                                // figure again on a later tap.
                                vanishFigure.setActive = false;
                                vanishFigure.isVisible = false;
                                // The hidden figure sees no Ended, so the drag ends here.
                                isMoving = false;
                                MoveTouchId = -1;
                                // break leaves the switch, so this touch skips the tilt check once
                                // the figure is hidden.
                                break;
                            }
                            Vector3 vector = Camera.main.ScreenToWorldPoint(touch.position);
                            // Keeps the figure's own z so it stays at its depth, not at the
                            // camera-derived z.
                            vector.z = this.transform.position.z;
                            this.transform.position = vector;
                            isMoving = true;
                        }
                        if (RotateTouchId == touch.fingerId)
                        {
                            // The parent's tag sets the lean: Xatziabatis_left gives +45 degrees
                            // and Xatziabatis_right gives -45; other tags change nothing.
                            Transform parent = transform.parent;
                            if (parent.tag == "Xatziabatis_left")
                            {
                                Quaternion toRotation = Quaternion.Euler(0, 0, 45);
                                // With t = 1 Slerp gives toRotation itself, so the angle is set in
                                // one step.
                                this.transform.rotation = Quaternion.Slerp(this.transform.rotation, toRotation, 1);
                            }
                            else if (parent.tag == "Xatziabatis_right")
                            {
                                Quaternion toRotation = Quaternion.Euler(0, 0, -45);
                                this.transform.rotation = Quaternion.Slerp(this.transform.rotation, toRotation, 1);
                            }
                        }
                        break;
                    case TouchPhase.Stationary:
                        // A still drag finger with a tilt active has the ±45 degree snap set
                        // again.
                        if (MoveTouchId == touch.fingerId)
                        {
                            if (isRotating)
                            {
                                Transform parent = transform.parent;
                                if (parent.tag == "Xatziabatis_left")
                                {
                                    Quaternion toRotation = Quaternion.Euler(0, 0, 45);
                                    this.transform.rotation = Quaternion.Slerp(this.transform.rotation, toRotation, 1);
                                }
                                else if (parent.tag == "Xatziabatis_right")
                                {
                                    Quaternion toRotation = Quaternion.Euler(0, 0, -45);
                                    this.transform.rotation = Quaternion.Slerp(this.transform.rotation, toRotation, 1);
                                }
                            }
                        }
                        break;
                    case TouchPhase.Ended:
                        if (MoveTouchId == touch.fingerId)
                        {
                            isMoving = false;
                            MoveTouchId = -1;
                            // After release the body is kinematic again and its z angle is 0.
                            rb.isKinematic = true;
                            transform.eulerAngles = new Vector3(0, 0, 0);

                        }
                        if (RotateTouchId == touch.fingerId)
                        {
                            isRotating = false;
                            RotateTouchId = -1;
                            rb.isKinematic = true;
                            transform.eulerAngles = new Vector3(0, 0, 0);
                            // The waist hinge's limits and motor are restored only when the tilt
                            // finger is released.
                            waistHingeJoint2D.useLimits = true;
                            waistHingeJoint2D.useMotor = true;
                        }
                        break;
                    case TouchPhase.Canceled:
                        // Canceled does the same as Ended, so a dropped touch still frees the
                        // figure.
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
