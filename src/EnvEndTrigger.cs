/*
 * When a Player-tagged collider enters this trigger, the environment manager shows its next
 * environment slice.
 */
using UnityEngine;

public class EnvEndTrigger : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

    public void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            EnviornmentManager.EnvManagerRef.ShowNextEnvSlice();
        }
    }
}
