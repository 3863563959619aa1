/*
 * Escape opens or closes _menu as a pause screen, unlocking the cursor and pausing player2DMove on
 * open, then relocking and unpausing on close. _opened is the source of truth for whether the menu
 * is up, and the end of Update copies its inverse into _inMenu every frame, which is how the next
 * key press sees a close made by the Continue button. Setting workWithTriggers.CloseSettings
 * disables both the key and that copy, freezing the menu state.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SettingsController2 : MonoBehaviour
{
    private bool _inMenu = true;

    [SerializeField] private GameObject _menu;

    private bool _opened = false;

    public Player2DMove player2DMove;
    public WorkWithTriggers workWithTriggers;
    void Start()
    {

    }
    /// <summary>
    /// Continue unpauses player2DMove as the Escape path does; Update then resets _inMenu from
    /// _opened.
    /// </summary>
    public void Continue()
    {
        _menu.SetActive(false);
        _opened = false;
        LockCursor();
        player2DMove.IsPaused = false;
    }
    public void MainMenu()
    {
        // Switches to the scene at build index 0 without restoring the cursor lock or the player's
        // pause flag.
        SceneManager.LoadScene(0);
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && _inMenu == true && !workWithTriggers.CloseSettings)
        {
            UnlockCursor();

            _menu.SetActive(true);
            _inMenu = false;
            _opened = true;
            player2DMove.IsPaused = true;
        }
        else if (Input.GetKeyDown(KeyCode.Escape) && _inMenu == false && !workWithTriggers.CloseSettings)
        {
            LockCursor();

            _menu.SetActive(false);
            _inMenu = true;
            _opened = false;
            player2DMove.IsPaused = false;
        }
        if (_opened == false && !workWithTriggers.CloseSettings)
        {
            _inMenu = true;
        }
        else if (_opened == true && !workWithTriggers.CloseSettings)
        {
            _inMenu = false;
        }


    }


    void LockCursor()
    {
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
    }
    void UnlockCursor()
    {
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;
    }
}
