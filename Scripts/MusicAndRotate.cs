/*
 * Places a figure that has a left- and a right-facing variant, and flips it between them. The
 * first call to clickOnKaragiozis arms it. Later calls swap the variant while the figure is shown,
 * carrying the shown Up object's position to the other variant. While armed, a Began touch that
 * hits nothing on the karagiozi_body layer while no figure is shown places a variant chosen by the
 * half of the screen touched. setActive and isVisible are public, so other scripts can reset them.
 */
using UnityEngine;


public class MusicAndRotate : MonoBehaviour
{
    /// <summary>
    /// True when the left variant is shown.
    /// </summary>
    private bool isLeft;
    public bool setActive, isVisible;
    public GameObject KaragiozisLeft, KaragiozisRight, KaragiozisLeftUp, KaragiozisRightUp;
    public GameObject Karagiozis;
    private GameObject buttonArea;
    GUIStyle myStyle = new GUIStyle();
 
     public void clickOnKaragiozis()
    {

        // Once armed, a call flips the variant if the figure is shown; otherwise nothing happens
        // until a touch places the figure.
        if (setActive)
        {
            if (isLeft && isVisible)
            {
                KaragiozisRightUp.transform.position = KaragiozisLeftUp.transform.position;
                KaragiozisRight.SetActive(true);
                KaragiozisLeft.SetActive(false);
                isLeft = false;
            }
            else if (!isLeft && isVisible)
            {
                KaragiozisLeftUp.transform.position = KaragiozisRightUp.transform.position;
                KaragiozisLeft.SetActive(true);
                KaragiozisRight.SetActive(false);
                isLeft = true;

            }
            return; // don't show karagiozi if there are 2 karagiozis are on screen
        }
        setActive = true;
    }


    // Use this for initialization
    void Start()
    {
        // Both variants start hidden.
        KaragiozisRight.SetActive(false);
        KaragiozisLeft.SetActive(false);
        buttonArea = GameObject.Find("ButonsArea");

    }

    // Update is called once per frame
    void Update()
    {
        if (setActive)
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
                            RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(touch.position), Vector2.zero, Mathf.Infinity, 1 << LayerMask.NameToLayer("karagiozi_body"));
                            Vector3 vecPosition = Camera.main.ScreenToWorldPoint(touch.position);
                            // Placement needs a touch that misses every body while no figure is
                            // shown.
                            if (!hit && !isVisible)
                            {
                                // Touch y is measured from the bottom, so touches in the top 10%
                                // are ignored (y > 1152 on a 1280-tall screen). return leaves
                                // Update, so later touches are skipped this frame.
                                if (touch.position.y > Screen.height * 0.9f)
                                {
                                    return;
                                }
                                // A touch in the left half (e.g. x = 200 of 1080) shows the right
                                // variant at that point; the right half shows the left variant.
                                if (touch.position.x <= Screen.width / 2f)
                                {
                                    KaragiozisRight.SetActive(true);
                                    // z comes from the other variant's Up object, because
                                    // ScreenToWorldPoint gives a z based on the camera.
                                    vecPosition.z = KaragiozisLeftUp.transform.position.z;
                                    KaragiozisRightUp.transform.position = vecPosition;
                                    isVisible = true;
                                    KaragiozisLeft.SetActive(false);
                                    isLeft = false;
                                }
                                else
                                {
                                    KaragiozisLeft.SetActive(true);
                                    // Same as above: the left Up object takes the other variant's
                                    // z, not the camera-based one.
                                    vecPosition.z = KaragiozisRightUp.transform.position.z;
                                    KaragiozisLeftUp.transform.position = vecPosition;
                                    isVisible = true;
                                    KaragiozisRight.SetActive(false);
                                    isLeft = true;
                                }
                            }
                            break;
                    }
                }
            }
        }
    }

  
}
