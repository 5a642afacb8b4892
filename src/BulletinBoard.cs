/*
 * Shows the bulletin object when the app version differs from the one saved in PlayerPrefs. On the
 * very first launch it only saves the current version, so the board stays hidden until a later
 * update.
 */
using UnityEngine;
using UnityEngine.UI;

public class BulletinBoard : MonoBehaviour
{
    [SerializeField] GameObject bulletin;
    public Text versione;
    // Start is called before the first frame update
    void Start() {
        if (PlayerPrefs.HasKey("CurrentVersion"))
        {
            var version = PlayerPrefs.GetString("CurrentVersion");
            if(version != Application.version) {
                ShowBoard();
            }
        }
        else {
            // The first run stores the version without showing the board.
            PlayerPrefs.SetString("CurrentVersion", Application.version);
        }
        
    }

    public void ShowBoard() {
        bulletin.SetActive(true);
        // The board is always shown with the running version and not the old one.
        versione.text = string.Empty + Application.version;
        PlayerPrefs.SetString("CurrentVersion", Application.version);
    }
}
