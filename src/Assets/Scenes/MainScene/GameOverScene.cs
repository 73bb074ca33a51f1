/*
 * Button actions after a loss: reload the scene named MainScene or quit the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameOverScene : MonoBehaviour
{
    public void LoadGameScene()
    {
        SceneManager.LoadScene("MainScene");
    }

    public void EndGame()
    {
        Application.Quit();
    }
}
