/*
 * Marks its GameObject in Awake so loading another scene does not destroy it.
 */
using UnityEngine;

public class DontDestroyOnLoadObj : MonoBehaviour
{
    void Awake()
    {
        // Passing the whole GameObject keeps its children alive too.
        DontDestroyOnLoad(this.gameObject);
    }
}
