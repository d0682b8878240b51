/*
 * Runs a level. Start places the player at the start transform and hooks the game-over screen to
 * the player's Death event. R reloads the active scene, and ReturnToMenu loads build index 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class IngameController : MonoBehaviour
{
    [SerializeField]
    private Transform playerStartPos;

    [SerializeField]
    private PlayerCharacter player;
    [SerializeField]
    private GameObject gameOverScreen;

    private void Start()
    {
        player.transform.position = playerStartPos.position;
        player.transform.rotation = playerStartPos.rotation;

        player.GetComponent<HealthController>().Death += GameOver;
        // Leaves the cursor unlocked during play.
        Cursor.lockState = CursorLockMode.None;
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.R))
            RestartLevel();
    }

    public void GameOver()
    {
        gameOverScreen.SetActive(true);
    }

    public void RestartLevel()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void ReturnToMenu()
    {
        SceneManager.LoadScene(0);
    }
}
