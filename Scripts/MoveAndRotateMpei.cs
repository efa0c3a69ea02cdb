/*
 * Places and turns one figure that has a left-facing object and a right-facing object, both hidden
 * at Start. The first clickOnFigure call only arms the figure by setting setActive. After that,
 * the first touch that lands off any "karagiozi_body" collider while the figure is hidden places
 * it at the touch point. Each later click flips the figure to its other facing.
 */
using UnityEngine;

public class MoveAndRotateMpei : MonoBehaviour {
	
	bool isLeft;
	public bool setActive;
	public bool isVisible;

	public Sprite figureFace;
	public GameObject figureLeft;
	public GameObject figureRight;

	public GameObject figureLeftUp;
	public GameObject figureRightUp;
	public GameObject figure;

	public void clickOnFigure()
	{
		if (setActive) {
			if (isLeft&&isVisible) {

				// Moves the other facing's root to the current position before swapping objects,
				// so the figure turns in place.
				this.figureRightUp.transform.position=this.figureLeftUp.transform.position;
				this.figureRight.SetActive(true);
				this.figureLeft.SetActive(false);
				isLeft=false;
					
			}else if(!isLeft&&isVisible)
			{
				this.figureLeftUp.transform.position=this.figureRightUp.transform.position;
				this.figureLeft.SetActive(true);
				this.figureRight.SetActive(false);
				isLeft=true;
			}
		}
			
			// Runs on every click, so the first click arms the figure without flipping it.
			this.setActive=true;
	}

	// Use this for initialization
	void Start () {
		this.figureRight.SetActive(false);
		this.figureLeft.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {


		if (!setActive) {
			return;
		}
		int count = Input.touchCount;
		if (count > 0) {
			for (int i = 0; i < count; i++) {
				
				
				Touch touch = Input.GetTouch (i);
				switch (touch.phase) {
				case TouchPhase.Began:
					RaycastHit2D hit2D = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(touch.position), Vector2.zero, Mathf.Infinity, 1 << LayerMask.NameToLayer("karagiozi_body"));

					Vector3   touchPoint= Camera.main.ScreenToWorldPoint (touch.position);
					if(!hit2D&&!isVisible)
					{



						// Touch y in Unity starts at the bottom, so this skips the top 10% of the
						// screen. The return ends this whole Update, so remaining touches are not
						// checked.
						if(touch.position.y>Screen.height*0.9f)
						{
							return;
						}
						

						// A touch on the left half shows the right-facing object. For example, on
						// a 1080 px wide screen, x=500 gives right-facing and x=600 gives
						// left-facing.
						if(touch.position.x<=(Screen.width /2f))
						{
							this.figureRight.SetActive(true);
						
							touchPoint.z=this.figureLeftUp.transform.position.z;
							figureRightUp.transform.position = touchPoint;
							isVisible=true;
							figureLeft.SetActive(false);
							isLeft=false;
						}else
						{
							figureLeft.SetActive(true);
							
							touchPoint.z=this.figureRightUp.transform.position.z;
							figureLeftUp.transform.position = touchPoint;
							isVisible=true;
							figureRight.SetActive(false);
							isLeft=true;
						}
					}
					
					
					break;
					
					
				}
			
			}
		}
	
	}
}
