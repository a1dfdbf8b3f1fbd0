using UnityEngine;

public class Settings : MonoBehaviour {

    public static Settings Instance;

    public int playerCount = 1;

    void Awake()
    {
        // The first instance wins the static slot. Later copies still survive scene loads.
        if(!Instance){ Instance = this; }
        DontDestroyOnLoad(this.gameObject);
    }
}
