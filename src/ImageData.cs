using UnityEngine;

/// <summary>
/// A stage's pictures of objects and of characters, found by name.
/// </summary>
public class ImageData : MonoBehaviour
{
    [SerializeField]
    private Sprite[] objectSprites;
    [SerializeField]
    private Sprite[] charaSprites;

    public Sprite GetObjectSprite(string name)
    {
        return System.Array.Find(objectSprites, sprite => sprite.name == name);
    }

    public Sprite GetCharaSprite(string name)
    {
        return System.Array.Find(charaSprites, sprite => sprite.name == name);
    }
}
