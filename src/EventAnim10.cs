using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Holds no state; playSE is empty, so calling it plays nothing.
/// </summary>
public class EventAnim10 : MonoBehaviour {

    private void playSE()
    {
    }
}
