using UnityEngine;

public class Settings : MonoBehaviour {

    public static Settings Instance;

    public int playerCount = 1;

    void Awake()
    {
        // The first instance wins the static slot; later copies go.
        if(!Instance){ Instance = this; } else { Destroy(this.gameObject); }
        DontDestroyOnLoad(this.gameObject);
    }
}
