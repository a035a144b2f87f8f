using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Shows the game over panel with its picture; restarts the stage, or goes to the stage select.
/// </summary>
public class GameOverManager : MonoBehaviour
{
    [SerializeField]
    private Image gameOverPanel;
    [SerializeField]
    private ImageData _imageData;

    public void doGameOver(int n)
    {
        gameOverPanel.sprite = _imageData.GetObjectSprite("gameover" + n);
        gameOverPanel.gameObject.SetActive(true);
    }

    public void OnTapRetryStageFromMenu()
    {
        SceneManager.LoadScene("stage" + StageManager.Instance.StageNumber);
    }

    public void OnTapOtherStageFromMenu()
    {
        SceneManager.LoadScene("title");
    }
}
