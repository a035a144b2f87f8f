using UnityEngine;

/// <summary>
/// The stages add their drop handlers here; dropping a held item on an object runs every one of them.
/// </summary>
public class ActionManager : MonoBehaviour
{
    public delegate void ItemDropAction(string self, string target, string tag, string targetTag, GameObject targetObj);

    private ItemDropAction actions;

    public void AddAction(ItemDropAction action)
    {
        actions += action;
    }

    public void OnDropItem(GameObject item, GameObject target)
    {
        if (actions != null)
        {
            actions(item.name, target.name, item.tag, target.tag, target);
        }
    }
}
