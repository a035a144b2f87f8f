using System.Collections.ObjectModel;

/// <summary>
/// Japanese text, the default language: the 25 stage titles, in the form of ConstKo.
/// </summary>
public class Const
{
    /// <summary>
    /// Stage titles in stage order, 25 entries, so stage n is at index n - 1, entry for entry with the
    /// Korean and Chinese lists.
    /// </summary>
    public static readonly ReadOnlyCollection<string> ChangeSceneText = System.Array.AsReadOnly(new string[] {
        "桃を育てよう",
        "おばあさんを川へ洗濯に行かせよう",
        "桃をおばあさんに届けよう",
        "桃を割ろう",
        "きびだんごを作ろう",
        "犬・猿・キジを集めよう",
        "鬼たちを眠らせよう",
        "桃太郎からの脱出",
        "鶴を助けよう",
        "手当てをしよう",
        "鶴を変身させよう",
        "おじいさんの家を探そう",
        "機織り機を直そう",
        "殿様に反物を売ろう",
        "正体を明かそう",
        "鶴の恩返しからの脱出",
        "子犬のシロを探そう",
        "宝物を埋めよう",
        "シロの木を育てよう",
        "おじいさんを眠らせよう",
        "枯れ木にしよう",
        "灰で花を咲かせよう",
        "殿様を呼ぼう",
        "花咲かじいさんからの脱出",
        "脱出してみよう！"
    });
}
