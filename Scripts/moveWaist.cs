/*
 * Lets one finger drag the waist sideways to bend the figure. A touch that starts on the lower
 * body takes ownership of the bend. Later movement of that same finger slides the waist up to 0.5
 * units from where it stood, and lifting or cancelling that finger puts the upper body back. While
 * bending, the upper body's Rigidbody2D (reached through MoveKaragiozi.rb) is made non-kinematic
 * and the waist's own body kinematic, and releasing swaps them back. Whenever no drag is in
 * progress, the waist is snapped each frame to the upper body minus the offset measured in Start,
 * so it trails whatever moves the upper body.
 */
using UnityEngine;

public class moveWaist : MonoBehaviour
{
    Vector3 target;
    MoveKaragiozi moveKaragiozi;

    private Vector3 currentPosition = Vector3.zero;
    private float distance = 1;

    bool isMoving = false;
    public bool isBendOver = false;
    public GameObject KaragiozisUpBody;
    Rigidbody2D waistRb;

    Vector3 startPosition;
   

   
    Vector3 KaragiozisUpBodyPosition;
    Vector3 KaragiozisUpRotate;
    Vector3 offsetVector = new Vector3(0, 0, 0);
    Vector3 lastPosition;

    private float offset = 0.0f;

    public float speed = 1f;

    /// <summary>
    /// Finger id that owns the bend, or -1 when no finger does. The Moved, Stationary, Ended and
    /// Canceled phases act only for this finger.
    /// </summary>
    int BendOverTouchId = -1;


    void Start()
    {
        
        target = this.transform.position;
        // KaragiozisUpBody must carry a MoveKaragiozi whose rb is switched between kinematic and
        // non-kinematic during a bend.
        moveKaragiozi = KaragiozisUpBody.GetComponent<MoveKaragiozi>();
        waistRb = GetComponent<Rigidbody2D>();

        startPosition = this.transform.position;
        lastPosition = this.transform.position;
        KaragiozisUpBodyPosition = KaragiozisUpBody.transform.position;
        // The positions are taken again when a bend begins; those are restored when the bending
        // finger lifts or is cancelled.
        KaragiozisUpRotate = KaragiozisUpBody.transform.eulerAngles;

        // Fixed offset from the waist to the upper body, taken at startup and used to keep the
        // waist attached when idle.
        offsetVector = KaragiozisUpBody.transform.position - startPosition;
    }
   
    // Update is called once per frame
    void Update()
    {

        int i = Input.touchCount;

        if (i > 0)
        {
            for (int touchCounter = 0; touchCounter < i; touchCounter++)
            {
                // Store the touch information in my own variable
                Touch touch = Input.GetTouch(touchCounter);
                // If there is a touch to begin with, do Debug.Log
                switch (touch.phase)
                {
                    case TouchPhase.Began:
                        print("New touch detected at position " + touch.position + " , index " + touch.fingerId);

                        // A zero-direction ray reports only colliders at the touched world point,
                        // filtered to the named layer. The tag test below must also pass.
                        RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(touch.position), Vector2.zero, Mathf.Infinity, 1 << LayerMask.NameToLayer("karagiozi_down"));

                        if (hit && hit.transform.tag == "karagiozis_down")
                        {
                            BendOverTouchId = touch.fingerId;
                            // Snapshot taken for each bend. The drag is measured from this waist
                            // position, and the upper body returns to the stored position on
                            // release.
                            startPosition = this.transform.position;
                            KaragiozisUpBodyPosition = KaragiozisUpBody.transform.position;
                            isBendOver = true;
                            moveKaragiozi.rb.isKinematic = false;
                            waistRb.isKinematic = true;
                        }
                        break;

                    case TouchPhase.Moved:

                        print("Touch index " + touch.fingerId + " has moved by " + touch.deltaPosition);

                        if (BendOverTouchId == touch.fingerId)
                        {

                            Vector3 touchPos = Camera.main.ScreenToWorldPoint(touch.position);
                            touchPos.z = transform.position.z;
                            // Pinning y and z to the waist's own values keeps the drag purely
                            // horizontal.
                            touchPos.y = transform.position.y;
                            float distance = Vector3.Distance(startPosition, touchPos);
                            // Example: start at x 0 and a finger at x 2 give distance 2, clamped
                            // to 0.5. The direction (-2,0,0) normalizes to (-1,0,0), so the waist
                            // lands at x 0.5. A finger exactly at the start gives a zero direction
                            // and leaves the waist at the start.
                            distance = Mathf.Clamp(distance, 0.0f, 0.5f);

                            isMoving = true;
                            Vector3 vectorToTarget = startPosition - touchPos;

                            transform.position = startPosition - vectorToTarget.normalized * distance;
                            lastPosition = transform.position;
                        }
                        break;


                    case TouchPhase.Stationary:
                   
                        print("Touch index " + touch.fingerId + " is stationary at position " + touch.position);

                        if (BendOverTouchId == touch.fingerId)
                        {
                            // Holding the owning finger still keeps the waist at its last dragged
                            // spot.
                            transform.position = lastPosition;
                        }
                        break;

                    case TouchPhase.Ended:
                        print("Touch index " + touch.fingerId + " ended at position " + touch.position);
                        // As with the hand, the bend is released only when the finger that started
                        // it lifts.
                        if (BendOverTouchId == touch.fingerId)
                        {
                            isBendOver = false;
                            BendOverTouchId = -1;
                            // Rotation is reset to zero rather than to the angles saved in Start.
                            KaragiozisUpBody.transform.position = KaragiozisUpBodyPosition;
                            KaragiozisUpBody.transform.eulerAngles = new Vector3(0, 0, 0);
                            moveKaragiozi.rb.isKinematic = true;
                            waistRb.isKinematic = false;
                            isMoving = false;
                        }
                        break;
                        // If the touch is canceled on the system side, Log the data
                    case TouchPhase.Canceled:

                        print("Touch index " + touch.fingerId + " cancelled");
                        if (BendOverTouchId == touch.fingerId)
                        {
                            isBendOver = false;
                            BendOverTouchId = -1;
                            KaragiozisUpBody.transform.position = KaragiozisUpBodyPosition;
                            KaragiozisUpBody.transform.eulerAngles = new Vector3(0, 0, 0);
                            moveKaragiozi.rb.isKinematic = true;
                            waistRb.isKinematic = false;
                            isMoving = false;
                        }
                        break;
                }
            }
        }
        // isMoving becomes true only on a Moved phase. A bend that has begun but not yet moved
        // therefore still lets the waist follow the upper body.
        if (!isMoving)
        {
            transform.position = KaragiozisUpBody.transform.position - offsetVector;
        }

     
    }
}
