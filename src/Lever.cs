/*
 * Shows one of three sprites per lever, chosen by its saved state; Sprites holds three per index.
 */
using UnityEngine;
using UnityEngine.UI;

public class Lever : MonoBehaviour
{
    public Sprite[] Sprites;
    public int Index;
    public SpriteRenderer Image;

    public void Update ()
    {
        if (Account.Levers == null)
            return;

        int k = Index * 3 + Account.Levers[Index];
        Image.sprite = Sprites [k];
    }
}
