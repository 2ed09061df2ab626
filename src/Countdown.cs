/*
 * At Awake the first countdown object shows without animation. After 2.5 seconds it is swapped for
 * the second object, the game is flagged as started and the top HUD appears. The second object
 * hides 0.7 seconds later.
 */
using System.Collections;
using UnityEngine;

public class Countdown:MonoBehaviour
{
    public GameObject[] CountdownText;

    void Awake()
    {
        CountdownText[0].SetActive(true);
        CountdownText[0].GetComponent<Animator>().enabled =false;
        
    }
	// Use this for initialization
	IEnumerator Start ()
    {

        // Yielding on StartCoroutine waits until the inner wait has finished.
        yield return StartCoroutine(WaitAndPrint(2.5f));
        CountdownText[0].SetActive(false);
        CountdownText[1].SetActive(true);
        GameManager.GameManagerRef.isStartGame = true;
        HudController.HudObj.EnableTopHUD();
        yield return  StartCoroutine(WaitAndPrint(0.7f));
        CountdownText[1].SetActive(false);

    }
    IEnumerator WaitAndPrint(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
    }

}
