/*
 * Button handlers for the death screen: retry the current scene, leave it, or quit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class DeathUI : MonoBehaviour
{
    void Start()
    {
        // Confining the cursor frees it within the window so the buttons can be clicked.
        UnityEngine.Cursor.lockState = UnityEngine.CursorLockMode.Confined;
    }
    public void TryAgain()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
    public void LeaveMiniGame()
    {
        // Loads the scene one step earlier in build order, so index 3 goes to 2.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex - 1);
    }
    public void AQuit()
    {
        Application.Quit();
    }
}
