using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The items held, each shown in the item bar under its tag, and the pick-up popup. Closing the popup
/// hides the tap mask that the stage showed before the pick-up.
/// </summary>
public class ItemManager : MonoBehaviour
{
    [SerializeField]
    private GameObject[] itemSlots;
    [SerializeField]
    private Image itemPopup;
    [SerializeField]
    private ImageData _imageData;

    private List<string> items = new List<string>();

    public void OnTappedItem(string itemTag)
    {
        items.Add(itemTag);
        showItems();
    }

    public void deleteItem(string itemTag)
    {
        items.Remove(itemTag);
        showItems();
    }

    public bool CheckItem(string itemTag)
    {
        return items.Contains(itemTag);
    }

    public void getItemPopup(string spriteName)
    {
        itemPopup.sprite = _imageData.GetObjectSprite(spriteName);
        itemPopup.gameObject.SetActive(true);
    }

    public void closeItemPopup()
    {
        itemPopup.gameObject.SetActive(false);
        GameObject.FindGameObjectWithTag("MaskWindow").GetComponent<MaskedWindow>().Hide();
    }

    private void showItems()
    {
        for (int i = 0; i < itemSlots.Length; i++)
        {
            itemSlots[i].SetActive(i < items.Count);
            itemSlots[i].tag = i < items.Count ? items[i] : "Untagged";
        }
    }
}
