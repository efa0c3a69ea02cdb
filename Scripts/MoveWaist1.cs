/*
 * Bends a figure's upper body forward while a finger holds its lower body. A Began touch that hits
 * a karagiozis_down collider on the karagiozi_down layer claims that finger. It makes both the
 * upper body's Rigidbody2D (reached through its MoveKaragiozi) and the waist's dynamic, frees the
 * waist hinge, and records the positions of the upper body, hand and waist. While that finger
 * stays still, the upper body is set to -45 degrees and the upper body and waist are moved back to
 * the recorded spots. Ended or Canceled stands the figure upright, restores the hinge and puts all
 * three parts back.
 */
using UnityEngine;

public class MoveWaist1 : MonoBehaviour
{
    public float speed = 1.0f;
    Vector3 target = new Vector3();
    private Vector3 currentPosition = Vector3.zero;
    private MoveKaragiozi moveKaragiozi;
    private bool isRestorePosition;
    public bool isBendOver;
    public GameObject KaragiozisUpBody;
    public GameObject KaragioziHand;
    /// <summary>
    /// fingerId of the finger holding the bend, or -1 when none.
    /// </summary>
    private int BendOverTouchId = -1;
    private Rigidbody2D waistRb;
    private HingeJoint2D waistHingeJoint;
    private Vector3 startPosition;
    /// <summary>
    /// Recorded at Start and again on each bend Began; the release moves the parts back here,
    /// undoing any movement the dynamic bodies made.
    /// </summary>
    private Vector3 KaragiozisUpBodyPosition,KaragiozisHandPosition;
    private Vector3 KaragiozisWaistPosition;
    private Vector3 offsetVector;
    private Vector3 lastPosition;
    private int counter = 0;


    // Use this for initialization
    void Start()
    {
        target = this.transform.position;
        moveKaragiozi = KaragiozisUpBody.GetComponent<MoveKaragiozi>();
        waistRb = this.GetComponent<Rigidbody2D>();
        waistHingeJoint = this.GetComponent<HingeJoint2D>();
        // First recording; each later bend Began overwrites it.
        KaragiozisUpBodyPosition = KaragiozisUpBody.transform.position;
        KaragiozisHandPosition = KaragioziHand.transform.position;
        KaragiozisWaistPosition = transform.position;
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
                Touch touch = Input.GetTouch(j);

                switch (touch.phase)
                {
                    // Record initial touch position.
                    case TouchPhase.Began:
                        // print writes each touch phase to the Unity console; Moved does nothing
                        // else here.
                        print("New touch detected at position " + touch.position + " , index " + touch.fingerId);
                        RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(touch.position), Vector2.zero, Mathf.Infinity, 1 << LayerMask.NameToLayer("karagiozi_down"));
                        {
                            if (hit && hit.transform.tag == "karagiozis_down")
                            {
                                BendOverTouchId = touch.fingerId;
                                isBendOver = true;
                                // Uses the public rb of the MoveKaragiozi on the upper body, so
                                // that component must already have run Start and filled rb.
                                moveKaragiozi.rb.isKinematic = false;
                                waistRb.isKinematic = false;
                                // With the hinge's limits and motor off, the waist can swing
                                // freely while bent.
                                waistHingeJoint.useLimits = false;
                                waistHingeJoint.useMotor = false;
                                KaragiozisUpBodyPosition = KaragiozisUpBody.transform.position;
                                KaragiozisHandPosition = KaragioziHand.transform.position;
                                KaragiozisWaistPosition = this.transform.position;
                            }
                        }
                        break;
                    case TouchPhase.Moved:
                        print("Touch index " + touch.fingerId + " has moved by " + touch.deltaPosition);
                        break;
                    // Report that the touch has stopped.
                    case TouchPhase.Stationary:
                        print("Touch index " + touch.fingerId + " is stationary at position " + touch.position);
                        // Stationary comes each frame the bending finger has not moved, so the
                        // pose below is set again every such frame.
                        if (BendOverTouchId == touch.fingerId)
                        {
                            isBendOver = true;
                            isRestorePosition = false;
                            moveKaragiozi.rb.isKinematic = false;
                            Quaternion toRotation = Quaternion.Euler(0, 0, -45);
                            // With t = 1 Slerp returns toRotation, so the upper body is set to -45
                            // degrees whatever the waist's rotation is.
                            KaragiozisUpBody.transform.rotation = Quaternion.Slerp(this.transform.rotation, toRotation, 1);
                            // Pinning the upper body and waist to the recorded spots keeps the
                            // dynamic bodies from drifting while the finger holds.
                            KaragiozisUpBody.transform.position = KaragiozisUpBodyPosition;
                            this.transform.position = KaragiozisWaistPosition;
                        }
                        break;
                    // Report that the finger has been lifted.
                    case TouchPhase.Ended:
                        print("Touch index " + touch.fingerId + " ended at position " + touch.position);
                        if (BendOverTouchId == touch.fingerId)
                        {
                            isBendOver = false;
                            BendOverTouchId = -1;
                            KaragiozisUpBody.transform.eulerAngles = new Vector3(0, 0, 0);
                            moveKaragiozi.rb.isKinematic = true;
                            // The upper body goes back to kinematic, but the waist stays dynamic
                            // after the bend.
                            waistRb.isKinematic = false;
                            waistHingeJoint.useLimits = true;
                            waistHingeJoint.useMotor = true;
                            KaragiozisUpBody.transform.position = KaragiozisUpBodyPosition;
                            // Only a release restores the hand; the Stationary step moves just the
                            // upper body and the waist.
                            KaragioziHand.transform.position = KaragiozisHandPosition;
                            this.transform.position = KaragiozisWaistPosition;
                        }
                        break;
                    // Report that the touch has been canceled.
                    case TouchPhase.Canceled:
                        print("Touch index " + touch.fingerId + " cancelled");
                        // Canceled does the same as Ended, so a dropped touch still restores the
                        // pose and the hinge.
                        if (BendOverTouchId == touch.fingerId)
                        {
                            isBendOver = false;
                            BendOverTouchId = -1;
                            KaragiozisUpBody.transform.eulerAngles = new Vector3(0, 0, 0);
                            moveKaragiozi.rb.isKinematic = true;
                            waistRb.isKinematic = false;
                            waistHingeJoint.useLimits = true;
                            waistHingeJoint.useMotor = true;
                            KaragiozisUpBody.transform.position = KaragiozisUpBodyPosition;
                            KaragioziHand.transform.position = KaragiozisHandPosition;
                            this.transform.position = KaragiozisWaistPosition;
                        }
                        break;
                }
            }
        }
    
    }


}
