using UnityEngine;

/// <summary>
/// The hand follows one finger within 3 units of the upper body and snaps back to its rest spot
/// beside the body when no finger holds it.
/// </summary>
public class controlHand : MonoBehaviour
{
    private Vector3 currentPosition = Vector3.zero;
    private float distance = 1;

    int touchId = -1;


    public Transform KaragiozisUpBody;
    Vector3 startPosition;

    Vector3 target;

    private Vector3 offsetVector = new Vector3 (0, 0, 0);
    private Vector3 lastPosition = new Vector3(0, 0, 0);

    private float offset = 0.0f;

    private bool isMoving = false;

   
    void Start()
    {
        distance = Vector3.Distance(KaragiozisUpBody.position, this.transform.position);
        startPosition = this.transform.position;

        // The rest offset is captured once at start, so the idle hand keeps the same placement
        // relative to the body wherever the body moves.
        offsetVector = KaragiozisUpBody.position - startPosition;
        offset = KaragiozisUpBody.position.y - startPosition.y;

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
                        RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(touch.position), Vector2.zero, Mathf.Infinity, 1 << LayerMask.NameToLayer("karagiozis_hand"));

                        if (hit && hit.transform.tag == "karagiozis_hand")
                        {
                            // Only the finger that began on the hand steers it; other fingers'
                            // moves are ignored.
                            touchId = touch.fingerId;
                        }
                        break;
                    case TouchPhase.Moved:
                        if (touchId == touch.fingerId)
                        {
                            Vector3 touchPos = Camera.main.ScreenToWorldPoint(touch.position);
                            touchPos.z = transform.position.z;
                           
                            float distance = Vector3.Distance(KaragiozisUpBody.position, touchPos);
                            // This caps the reach: a touch 5 units from the body puts the hand 3
                            // units away in the same direction, while a touch 2 units away is
                            // followed exactly.
                            distance = Mathf.Clamp(distance, 0.0f, 3.0f);

                            isMoving = true;
                            Vector3 vectorToTarget = KaragiozisUpBody.position - touchPos;
                           
                            // Stepping back from the body along the body-to-touch direction keeps
                            // the hand on a circle around the body. A touch exactly on the body
                            // gives a zero direction and leaves the hand on the body.
                            transform.position = KaragiozisUpBody.position - vectorToTarget.normalized * distance;
                            lastPosition = transform.position;

                        }
                        break;

                    case TouchPhase.Stationary:
                            print("Touch index " + touch.fingerId + " is stationary at position " + touch.position);

                            if (touchId == touch.fingerId)
                            {
                                // While the finger rests, the hand is held at the last dragged
                                // spot.
                                transform.position = lastPosition;
                            }
                        break;



                    // If the finger is removed from the screen, it is in the phase of ending the touch
                    case TouchPhase.Ended:
                        print("Touch index " + touch.fingerId + " ended at position " + touch.position);
                        // Only the finger holding the hand releases it; another finger lifting
                        // elsewhere leaves it held.
                        if (touchId == touch.fingerId)
                        {
                            isMoving = false;
                            touchId = -1;
                        }
                        break;
                        // If the touch is canceled on the system side, Log the data
                    case TouchPhase.Canceled:
                        // Indicates that the system canceled tracking of the touch. This can happen if the device is put to the user’s face or if the device has too many touches on the touchscreen.
                        print("Touch index " + touch.fingerId + " cancelled");
                        if (touchId == touch.fingerId)
                        {
                            isMoving = false;
                            touchId = -1;
                        }
                        break;
                }
            }

        }
        // The hand is placed here on every frame without a drag, so it returns at once rather than
        // easing back.
        if (!isMoving) {
            transform.position = KaragiozisUpBody.position - offsetVector;

        }
    }
}
