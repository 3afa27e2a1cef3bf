/*
 * Keeps one ChangeUIColor and its colour index across scene loads; any later copy destroys its own
 * object on Awake.
 */
using UnityEngine;

public class ChangeUIColor : MonoBehaviour
{
    public static ChangeUIColor instance;
    public int colorIndex;

    private void Awake()
    {
        if (instance == null)
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
    }
}
