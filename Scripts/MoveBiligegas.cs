/*
 * Lets the user drag the Beligkekas figure by touch and tilt it with a second finger. A touch that
 * begins on the "Biligegas_up" body sends this figure's face to the CurrentFace on the music
 * button and selects Beligkekas there. The first such finger becomes the move finger. A second
 * one, while moving, becomes the rotate finger and frees the waist hinge. Ending or cancelling
 * either finger makes the body kinematic and sets its rotation back to zero.
 */
using UnityEngine;

public class MoveBiligegas : MonoBehaviour {
	public Sprite figureFace;

	public GameObject btnMusicPlay;

	/// <summary>
	/// A value of -1 means no finger is assigned; touches are matched to a role by fingerId.
	/// </summary>
	private int MoveTouchId = -1;
	private int RotateTouchId = -1;

	private Vector3 target; // current target position
	public bool isMoving = false; // are we moving or not
	public bool isRotating = false;
	public bool isVisible=false;
	private Vector3 movePosition;
	private Vector3 rotatePosition;

	public Rigidbody2D rb;

	public GameObject waist;
	HingeJoint2D waistHingeJoint2D;

	MoveWaist1 movewaist;
	public GameObject FigureLeft;
	public GameObject FigureRight;

	/// <summary>
	/// The parent script's setActive and isVisible flags are cleared when the figure is dragged off
	/// the edge.
	/// </summary>
	MusicAndKopritis vanishFigure;


	// Use this for initialization
	void Start () {
		this.target = transform.position;
		this.rb = GetComponent<Rigidbody2D> ();
		this.movewaist = this.waist.GetComponent<MoveWaist1> ();
		this.waistHingeJoint2D = this.waist.GetComponent<HingeJoint2D> ();
		this.vanishFigure=GetComponentInParent<MusicAndKopritis>();
	}
	
	// Update is called once per frame
	void Update () {

		int count = Input.touchCount;
		if (count>0) {
			for (int i = 0; i < count; i++) {
				
				
				Touch touch = Input.GetTouch (i);
				switch (touch.phase) {
				case TouchPhase.Began:
					RaycastHit2D hit2D = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(touch.position), Vector2.zero, Mathf.Infinity, 1 << LayerMask.NameToLayer("karagiozi_body"));

					if(hit2D&&hit2D.transform.tag=="Biligegas_up")
					{
						this.btnMusicPlay.GetComponent<CurrentFace>().SetCurrentFace(figureFace);
						this.btnMusicPlay.GetComponent<CurrentFace>().SetBeligkekasActive();
						if(!isMoving)
						{
							this.MoveTouchId=touch.fingerId;
							isMoving=true;
							this.movePosition=Camera.main.ScreenToWorldPoint(touch.position);
						}else
						{
							// The waist hinge's limits and motor are turned off during rotation,
							// and the Ended and Canceled branches turn them back on.
							isRotating=true;
							RotateTouchId=touch.fingerId;
							this.waistHingeJoint2D.useLimits=false;
							this.waistHingeJoint2D.useMotor=false;
							this.rotatePosition=Camera.main.ScreenToWorldPoint(touch.position);
						}
					}


					break;
				case TouchPhase.Moved:

					if(this.MoveTouchId==touch.fingerId)
					{
						Vector3 tmp_pos;
						// Dragging into the outer 10% on either side hides both facings and resets
						// the parent's flags, so the next tap places the figure again.
						if(touch.position.x<Screen.width*0.1f||touch.position.x>Screen.width*0.9f)
						{
							this.FigureLeft.SetActive(false);
							this.FigureRight.SetActive(false);
							this.vanishFigure.setActive=false;
							this.vanishFigure.isVisible=false;
							// The hidden figure sees no Ended, so the drag ends here.
							isMoving=false;
							this.MoveTouchId=-1;
							break;
						}
						
						tmp_pos=Camera.main.ScreenToWorldPoint(touch.position);




						// Keeps the figure's own depth, because ScreenToWorldPoint returns the
						// camera's z.
						tmp_pos.z=transform.position.z;
						
						transform.position=tmp_pos;
						isMoving=true;



					}
					if(this.RotateTouchId==touch.fingerId)
					{
						Transform parent=transform.parent;
						// The parent's tag sets the tilt direction: +45° for a left-facing parent
						// and -45° for a right-facing one. Slerp with t=1 returns the target, so
						// the tilt snaps rather than easing.
						if(parent.tag=="Biligegas_left")
						{
							Quaternion rotationLeft= Quaternion.Euler (0,0,45);
							
							transform.rotation = Quaternion.Slerp (transform.rotation, rotationLeft, 1);

						}else if(parent.tag=="Biligegas_right")
						{
							Quaternion rotationRight= Quaternion.Euler (0,0,-45);
							
							transform.rotation = Quaternion.Slerp (transform.rotation, rotationRight, 1);

						}
					
					}

					break;
					
				case TouchPhase.Stationary:

					// While rotating, a still move finger keeps applying the same tilt as the
					// Moved case.
					if(this.MoveTouchId==touch.fingerId&&isRotating)
					{
						Transform parent=transform.parent;
						if(parent.tag=="Biligegas_left")
						{
							Quaternion rotationLeft= Quaternion.Euler (0,0,45);
							
							transform.rotation = Quaternion.Slerp (transform.rotation, rotationLeft, 1);
							
						}else if(parent.tag=="Biligegas_right")
						{
							Quaternion rotationRight= Quaternion.Euler (0,0,-45);
							
							transform.rotation = Quaternion.Slerp (transform.rotation, rotationRight, 1);
							
						}
						
						
						
						
						
					}
					break;
				case TouchPhase.Ended:

					if(this.MoveTouchId==touch.fingerId)
					{
						isMoving=false;
						this.MoveTouchId=-1;
						this.rb.isKinematic=true;
						transform.eulerAngles=new Vector3(0,0,0);
					}
					if(this.RotateTouchId==touch.fingerId)
					{
						isRotating=false;
						this.RotateTouchId=-1;
						this.rb.isKinematic=true;
						transform.eulerAngles=new Vector3(0,0,0);
						this.waistHingeJoint2D.useLimits=true;
						this.waistHingeJoint2D.useMotor=true;
					}
					
				
					break;
				// A cancelled touch is handled exactly like an ended one, so a lost finger cannot
				// leave the hinge freed or an id still assigned.
				case TouchPhase.Canceled:
					if(this.MoveTouchId==touch.fingerId)
					{
						isMoving=false;
						this.MoveTouchId=-1;
						this.rb.isKinematic=true;
						transform.eulerAngles=new Vector3(0,0,0);
					}
					if(this.RotateTouchId==touch.fingerId)
					{
						isRotating=false;
						this.RotateTouchId=-1;
						this.rb.isKinematic=true;
						transform.eulerAngles=new Vector3(0,0,0);
						this.waistHingeJoint2D.useLimits=true;
						this.waistHingeJoint2D.useMotor=true;
					}
					
					
					
					break;
				}
			}

		}
	}
}
