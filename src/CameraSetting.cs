/*
 * Fits the camera viewport to a centred 4:3 area, with bars at top and bottom on narrower screens
 * and at the sides on wider ones.
 */
using UnityEngine;

public class CameraSetting:MonoBehaviour{
    private float width = 4;
	private float height = 3;

    void Start () {
        Camera camera = GetComponent<Camera>();
        var targetRatio = width / height;

        var screenRatio = (float)Screen.width / Screen.height;
	    var scaleHeight = screenRatio / targetRatio;

        var rect = new Rect(0, 0, 1, 1);

        if (1.0f > scaleHeight) {
            rect.x = 0 ;
            rect.y =  (1- scaleHeight)/2 ;
            rect.width = 1;
            rect.height = scaleHeight;
        } else {
            // A 16:9 screen gives scaleHeight 1.33, so the viewport has width 0.75 at x 0.125.
            var scaleWidth = 1.0f / scaleHeight;
            rect.x = (1.0f - scaleWidth) / 2;
            rect.y = 0;
            rect.width = scaleWidth;
            rect.height = 1;
        }
        camera.rect = rect;
    }
}
