/*
 * When a Player-tagged collider enters this trigger, the environment manager disables the previous
 * environment slice.
 */
using UnityEngine;

public class EnvStartTrigger : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
	
	}
	

    public void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            EnviornmentManager.EnvManagerRef.DisablePreviousEnvSlice();
        }
    }
}
