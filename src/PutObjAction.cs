/*
 * Declares the EventAnim10 MonoBehaviour, holding a single private method, playSE.
 */
using UnityEngine;
using UnityEngine.UI;

public class PutObjAction : MonoBehaviour {

    [SerializeField]
    private Image imgKemuri;

    public int id;
    public int LeanId;

    public enum Type
    {
        Inu,
        Saru,
        Kiji,
        Namakeoni,
        Zaihou,
        Keito,
        Pagu,
        Niwatori,
        Gorira,
        Momotarou,


    }
    public Type ObjType;

    [SerializeField]
    private Image objImage;

    public enum Direction
    {
        LEFT,
        RIGHT,
        NONE = -1
    }
    public Direction ObjDirection = Direction.NONE;

    private Vector3 originPos;

    public void SetType(int typeid)
    {
        // The int is cast without a range check, so values outside 0 to 9 give a Type value with
        // no name.
        ObjType = (Type)typeid;
    }

    public void SetType(Type _type)
    {
        ObjType = _type;
    }

    public void PauseMove(Vector3 pos)
    {
        LeanTween.pause(LeanId);
        originPos = pos;
    }

    public void ResumeMove()
    {
        LeanTween.resume(LeanId);
        transform.position = originPos;
    }

    public void ShowKemuriImage()
    {
        imgKemuri.gameObject.SetActive(true);
    }

    public void HideKemuriImage()
    {
        SoundControl.Instance.playSE("s_hazure");
        imgKemuri.gameObject.SetActive(false);
    }
}
