/*
 * Places a figure that has a left- and a right-facing variant, and flips it between them. The
 * first call to clickOnFigure arms placement. Once armed, each further call swaps the variant
 * while the figure is shown, copying the position of the shown variant's Up object to the other
 * one. While armed, a Began touch that hits no body while no figure is shown places the variant
 * chosen by the half of the screen touched. The Move scripts clear setActive and isVisible when a
 * figure is dragged off the side.
 */
using UnityEngine;

public class MusicAndKopritis : MonoBehaviour
{
    /// <summary>
    /// True when the left variant is the one shown.
    /// </summary>
    private bool isLeft;
    /// <summary>
    /// setActive arms placement and flipping; isVisible is set once a figure has been placed.
    /// </summary>
    public bool setActive, isVisible;
    public Sprite figureFace;
    public GameObject figureLeft, figureRight, figureLeftUp, figureRightUp;
    public GameObject figure;

    public void clickOnFigure()
    {

        // If armed and shown, the call flips the variant; if armed but not shown, it does nothing
        // and placement waits for a touch.
        if (setActive)
        {
            if (isLeft && isVisible)
            {
                figureRightUp.transform.position = figureLeftUp.transform.position;
                figureRight.SetActive(true);
                figureLeft.SetActive(false);
                isLeft = false;
            }
            else if (!isLeft && isVisible)
            {
                figureLeftUp.transform.position = figureRightUp.transform.position;
                figureLeft.SetActive(true);
                figureRight.SetActive(false);
                isLeft = true;
            }
            return; // don't show karagiozi if there are 2 karagiozis are on screen
        }
        setActive = true;
    }

    void Start()
    {
        // Each variant is switched on and then off, so both start hidden.
        figureRight.SetActive(true);
        figureLeft.SetActive(true);
        figureRight.SetActive(false);
        figureLeft.SetActive(false);

    }

    // Update is called once per frame
    void Update()
    {
        if (setActive)
        {
            int i = Input.touchCount;
            if (i > 0)
            {
                for (int j = 0; j < i; j++)
                {

                    Touch touch = Input.GetTouch(j);
                    switch (touch.phase)
                    {
                        // Record inital touch position.

                        case TouchPhase.Began:
                            RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(touch.position), Vector2.zero, Mathf.Infinity, 1 << LayerMask.NameToLayer("karagiozi_body"));
                            Vector3 vecPosition = Camera.main.ScreenToWorldPoint(touch.position);

                            // A figure is placed only by a touch on empty space while none is
                            // shown.
                            if (!hit && !isVisible)
                            {
                                // Touch y counts from the bottom, so this is the top 10% (y > 1728
                                // on a 1920-tall screen). return ends Update, so the remaining
                                // touches are skipped this frame.
                                if (touch.position.y > Screen.height * 0.9f)
                                {
                                    return;
                                }
                                // With Screen.width 1080, x = 300 (≤ 540) places the right variant
                                // at the touch, and x = 800 places the left one.
                                if (touch.position.x <= Screen.width / 2f)
                                {
                                    // The placed figure takes its z from the other variant's Up
                                    // object, replacing the camera-derived z.
                                    vecPosition.z = figureLeftUp.transform.position.z;
                                    figureRightUp.transform.position = vecPosition;
                                    isVisible = true;
                                    figureLeft.SetActive(false);
                                    isLeft = false;
                                    figureRight.SetActive(true);
                                }
                                else
                                {
                                    vecPosition.z = figureRightUp.transform.position.z;
                                    figureLeftUp.transform.position = vecPosition;
                                    isVisible = true;
                                    figureRight.SetActive(false);
                                    isLeft = true;
                                    figureLeft.SetActive(true);
                                }
                            }

                            break;
                    }
                }
            }
        }
    }
}
