using UnityEngine;

/// <summary>
/// Holds no behaviour of its own.
/// </summary>
public class T_Enemy : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {

    }
}
