/*
 * Main menu buttons: NewGame loads build scene 1, Settings shows or hides the settings panel, and
 * Quit closes the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class MainMenuUI : MonoBehaviour
{
    public GameObject SettingsPanel;

    public void NewGame()
    {
        SceneManager.LoadScene(1);
    }
    public void Settings()
    {
        SettingsPanel.SetActive(!SettingsPanel.activeSelf);
    }

    public void Quit()
    {
        Application.Quit();
    }
}
