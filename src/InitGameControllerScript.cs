using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class InitGameControllerScript : MonoBehaviour
{
    // Componentes
    public AudioSource sound;
    public Image logo;

    /// <summary>
    /// Se inicializa antes del primer frame
    /// </summary>
    private void Awake()
    {
        Application.targetFrameRate = 600;
    }

    /// <summary>
    /// Called when the object becomes visible
    /// </summary>
    private void OnBecameVisible()
    {
        // Desactiva animación
        logo.GetComponent<Animator>().enabled = false;
        
        // Reproduce sonido
        sound.Play();

        // Cambia a la escena Game
        Invoke("Init", 1f);
    }

    /// <summary>
    /// Carga la escena Game
    /// </summary>
    private void Init()
    {
        SceneManager.LoadScene("Game");
    }

    /// <summary>
    /// Reproduce el sonido al abrir el juego
    /// </summary>
    private void PlayInitSound()
    {
        sound.Play();
    }
}
