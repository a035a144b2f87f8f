using UnityEngine;

/// <summary>
/// Kept across scenes: the stage being played, and the tale it belongs to.
/// </summary>
public class StageManager : SingletonMonoBehaviour<StageManager>
{
    /// <summary>
    /// The three tales, stages 1–8, 9–16 and 17–24; Sp is every other stage.
    /// </summary>
    public enum StageType
    {
        Taka,
        Turu,
        Hana,
        Sp
    }

    public int StageNumber;
    public bool isSelected;

    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    public StageType getStageType()
    {
        if (StageNumber >= 1 && StageNumber <= 8)
        {
            return StageType.Taka;
        }
        else if (StageNumber >= 9 && StageNumber <= 16)
        {
            return StageType.Turu;
        }
        else if (StageNumber >= 17 && StageNumber <= 24)
        {
            return StageType.Hana;
        }
        return StageType.Sp;
    }
}
