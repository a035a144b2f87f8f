// Stand-ins for the ad services: the banner (ADManager) and the icon links (IconLinkManager). No ad is
// shown; each call prints one line.
using System;
using UnityEngine;

public class ADManager : MonoBehaviour
{
    public void hideBannderAdFooter()
    {
        Console.WriteLine("[ad] banner hidden");
    }
}

public class IconLinkManager : MonoBehaviour
{
    public void showIconLinksEnding()
    {
        Console.WriteLine("[ad] icon links shown");
    }
}
