using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds no state or behaviour; it only carries the component name.
/// </summary>
public class BossHPController : MonoBehaviour {



	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
