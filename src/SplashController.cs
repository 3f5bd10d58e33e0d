/*
 * Keeps a static reference to the latest instance. On Start, if GameManager flags the splash as
 * already played, it activates the menu and destroys its own object at once.
 */
using UnityEngine;

public class SplashController : MonoBehaviour
{

    public Transform menu;

    private static SplashController _main = null;

    public static SplashController INSTANCE
    {
        get { return _main; }
    }

    void Awake(){
        _main = this;
    }

    void Start () {

        if (GameManager.INSTANCE.isGamePlaySplash)
        {
            FinishAnimation();
        }
    }

    private void FinishAnimation()
    {
        GameManager.INSTANCE.isGamePlaySplash = true;

        menu.gameObject.SetActive(true);

        Destroy(gameObject);
    }
}
