using UnityEngine;

public class ControllingCameraAspectScript : MonoBehaviour {

	// Use this for initialization
	void Start () {

		float targetaspect = 16.0f / 9.0f;

		// determine the game window's current aspect ratio
		float windowaspect = (float)Screen.width / Screen.height;

		// current viewport height should be scaled by this amount
		float scaleheight = windowaspect / targetaspect;

		// obtain camera component so we can modify its viewport
		Camera camera = GetComponent<Camera> ();
		// if scaled height is less than current height, add letterbox
		if (scaleheight < 1.0f) {
			// Example: a 4:3 screen gives scaleheight 0.75, so the view is 75% high and starts
			// 0.125 up, leaving equal bars top and bottom.
			Rect rect = camera.rect;

			rect.width = 1.0f;
			rect.height = scaleheight;
			rect.x = 0;
			rect.y = (1.0f - scaleheight) / 2.0f;

			camera.rect = rect;
		} else { // add pillarbox
			// Example: a 2:1 screen gives scaleheight 1.125, so the width is about 0.889 and x
			// about 0.056, centring the frame.
			float scalewidth = 1.0f / scaleheight;

			Rect rect = camera.rect;

			rect.width = scalewidth;
			rect.height = 1.0f;
			rect.x = (1.0f - scalewidth) / 2.0f;
			rect.y = 0;

			camera.rect = rect;
		}

	}
}
