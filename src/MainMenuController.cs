using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Menu buttons for starting the game and quitting.
/// </summary>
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
    }

    public void UpdateMusic()
    {
    }

    public void StartGame()
    {
        // Build index 1 is the first level.
        SceneManager.LoadScene(1);
    }

    public void Quit()
    {
        // Has no effect in the editor.
        Application.Quit();
    }
}
