/*
 * On Awake every environment object is hidden, then only the one at Singleton's
 * EnviornmentSelected index is shown; an index outside the array throws.
 */
using UnityEngine;

public class EnviornmentActivation : MonoBehaviour
{
    public GameObject[] Enviornments;
	// Use this for initialization
    void Awake()
    {
        for (int i = 0; i < Enviornments.Length; i++)
        {
            Enviornments[i].SetActive(false);
        }
        Debug.Log("show env "+Singleton.SingletonRef.EnviornmentSelected);
        Enviornments[Singleton.SingletonRef.EnviornmentSelected].SetActive(true);
    }
	void Start ()
    {
	}
	void Update ()
    {	
	}
}
