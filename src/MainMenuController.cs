/*
 * Main-menu button handlers. UpdateMusic toggles the global AudioListener pause and recolors the
 * music button to match. StartGame loads build index 1, and Quit exits the application.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenuController : MonoBehaviour
{
    [SerializeField]
    private Image musicButtonImage;

    void Start()
    {
        UpdateMusicButton();
    }

    private void UpdateMusicButton()
    {
        // White while music plays, gray while it is paused.
        musicButtonImage.color = AudioListener.pause ? Color.gray : Color.white;
    }

    public void UpdateMusic()
    {
        AudioListener.pause = !AudioListener.pause;
        UpdateMusicButton();
    }

    public void StartGame()
    {
        SceneManager.LoadScene(1);
    }

    public void Quit()
    {
        Application.Quit();
    }
}
