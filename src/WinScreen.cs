/*
 * Waits on the win screen, then loads the Credits scene after 20 seconds, or sooner on a left
 * mouse press once 5 seconds have passed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class WinScreen : MonoBehaviour {

    float creditsWaitTime;

    void Update() {

        if (creditsWaitTime < 20f)
        {

            creditsWaitTime += Time.deltaTime;

            if (Input.GetMouseButton(0) && creditsWaitTime > 5f)
            {
                Application.LoadLevel("Credits");
            }

        }
        else
        {
            Application.LoadLevel("Credits");
        }
    }
}
