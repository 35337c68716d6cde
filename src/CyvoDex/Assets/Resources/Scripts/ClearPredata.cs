using UnityEngine;

public class ClearPredata : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void ClearData()
    {
        // Removes every stored PlayerPrefs key and value, not just selected ones.
        PlayerPrefs.DeleteAll();
    }
}
