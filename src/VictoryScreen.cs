/*
 * Victory screen buttons: MainMenu loads build index 0 and Restart loads index 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class VictoryScreen : MonoBehaviour
{ 
    public void MainMenu() { SceneManager.LoadScene(0); }
    public void Restart() { SceneManager.LoadScene(1);  }
}
