/*
 * When a Player-tagged collider enters this trigger, Ene's animator receives the EneSt trigger.
 */
using UnityEngine;

public class EneFlagController : MonoBehaviour {
    public GameObject Ene;

    void OnTriggerEnter2D(Collider2D collider) {
        if (collider.CompareTag("Player")) {
            Ene.GetComponent<Animator>().SetTrigger("EneSt");
        }
    }
}
