/*
 * Plays the main-menu audio on start, and StartGame loads the scene at build index 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ButtonsController : MonoBehaviour
{
    [SerializeField] private AudioSource _mainMenuSound;

   
    void Start()
    {
       _mainMenuSound.Play();
    }

    public void StartGame()
    {
        SceneManager.LoadScene(1);
    }

    void Update()
    {
        
    }
}
