using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The Lobby's buttons: opens the scene they name.
/// </summary>
public class LobbyController : MonoBehaviour
{
    public void LoadScene(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
    }
}
