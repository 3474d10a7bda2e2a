/*
 * Shows the frame rate on this object's UI Text, recomputed each time more than half a second of
 * frame time builds up; for example, 30 frames in 0.51 seconds shows 58.8.
 */
using UnityEngine;
using System;
//FPSの測定
public class FpsChecker : MonoBehaviour {

    private float time;
    private int cnt;
    private UnityEngine.UI.Text message;

	// Use this for initialization
	void Start () {
        time = 0.0f;
        cnt = 0;
        message = GetComponent<UnityEngine.UI.Text>();
	}

	// Update is called once per frame
	void Update () {
        time += Time.deltaTime;
        cnt++;

        if (time > 0.5f){
            float fps = cnt / time;
            time = 0.0f;
            cnt = 0;
            message.text = string.Format("fps : {0}", Math.Round(fps, 1));
        }
	}
}
