using UnityEngine;

/// <summary>
/// Holds the player's choices for the whole run; saved to PlayerPrefs as XML.
/// </summary>
public class SaveManager : MonoBehaviour
{
    public static SaveManager Instance { get; private set; }
    public SaveState state;

    private void Awake()
    {
        // Main builds another copy each time it loads; only the first one stays.
        if (Instance != null)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);
        if (PlayerPrefs.HasKey("save"))
        {
            state = PlayerPrefs.GetString("save").Deserialize<SaveState>();
        }
        else
        {
            state = new SaveState();
        }
    }

    public void Save()
    {
        PlayerPrefs.SetString("save", state.Serialize());
    }
}

public class SaveState
{
    // One-based ball choices; a first run gives ball 1 on each side.
    public byte left = 1;
    public byte right = 1;
}
