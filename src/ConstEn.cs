using System.Collections.ObjectModel;

/// <summary>
/// English text: the 25 stage titles, in the form of ConstKo.
/// </summary>
public class ConstEn
{
    /// <summary>
    /// Stage titles in stage order, 25 entries, so stage n is at index n - 1, entry for entry with the
    /// Korean and Chinese lists.
    /// </summary>
    public static readonly ReadOnlyCollection<string> ChangeSceneText = System.Array.AsReadOnly(new string[] {
        "Grow the peach",
        "Send Grandma to the river to do the washing",
        "Get the peach to Grandma",
        "Split the peach",
        "Make millet dumplings",
        "Gather the dog, the monkey and the pheasant",
        "Put the ogres to sleep",
        "Escape from Momotaro",
        "Save the crane",
        "Treat its wounds",
        "Transform the crane",
        "Find the old man's house",
        "Fix the loom",
        "Sell the cloth to the lord",
        "Reveal the true form",
        "Escape from the Grateful Crane",
        "Find the puppy Shiro",
        "Bury the treasure",
        "Grow Shiro's tree",
        "Put the old man to sleep",
        "Make the tree wither",
        "Make the flowers bloom with ashes",
        "Call the lord",
        "Escape from the Old Man Who Made Flowers Bloom",
        "Try to escape!"
    });
}
