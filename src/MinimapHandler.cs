/*
 * Draws a minimap in which each cave cell is a 4x4 pixel block: nonzero cells are black, zero
 * cells are transparent, and the player's cell and Account.SpecRoom are green. InitMinimap builds
 * the texture and sprite once. FixedUpdate then redraws every cell into that sprite's texture and
 * uploads it. Nothing is drawn until InitMinimap has stored the matrix.
 */
using UnityEngine;
using UnityEngine.UI;

public class MinimapHandler: MonoBehaviour
{
    int[][] passMatrix;

    int caveWidth;

    int caveHeight;

    public Image MinimapContent;

    public PlayerActor Player;

    public void InitMinimap(int[][] passMatrix, int caveWidth, int caveHeight)
    {
        this.passMatrix = passMatrix;
        this.caveHeight = caveHeight;
        this.caveWidth = caveWidth;
        // Example: a 50x40 cave gives a 200x160 texture.
        var texture = new Texture2D(caveWidth * 4, caveHeight * 4, TextureFormat.RGBA32, false);

        for (var y = 0; y < caveHeight; y++)
        {
            for (var x = 0; x < caveWidth; x++)
            {
                // The matrix is indexed x first, so it needs caveWidth columns of at least
                // caveHeight entries each.
                if (passMatrix[x][y] != 0)
                {
                    DrawBlock(texture, x, y);
                }
            }
        }

        // Point filtering keeps the blocks hard-edged when the image is scaled up.
        texture.filterMode = FilterMode.Point;
        texture.Apply();

        // The pivot sits at the sprite's lower-left corner.
        Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0, 0));
        MinimapContent.sprite = sprite;
    }

    void DrawBlock(Texture2D texture, int x, int y)
    {
        for (var i = 0; i < 4; i++)
        {
            for (var j = 0; j < 4; j++)
            {
                texture.SetPixel(x * 4 + i, y * 4 + j, Color.black);
            }
        }
    }

    void ClearBlock(Texture2D texture, int x, int y)
    {
        for (var i = 0; i < 4; i++)
        {
            for (var j = 0; j < 4; j++)
            {
                texture.SetPixel(x * 4 + i, y * 4 + j, new Color(0, 0, 0, 0));
            }
        }
    }

    void DrawPlayer(Texture2D texture, int x, int y)
    {
        for (var i = 0; i < 4; i++)
        {
            for (var j = 0; j < 4; j++)
            {
                texture.SetPixel(x * 4 + i, y * 4 + j, Color.green);
            }
        }
    }

    public void FixedUpdate()
    {
        if (passMatrix == null)
        {
            return;
        }

        // The whole grid is redrawn each fixed step, so cleared cells and the moving player marker
        // are both picked up.
        for (var y = 0; y < caveHeight; y++)
        {
            for (var x = 0; x < caveWidth; x++)
            {
                if (passMatrix[x][y] != 0)
                {
                    DrawBlock(MinimapContent.sprite.texture, x, y);
                }
                else
                {
                    ClearBlock(MinimapContent.sprite.texture, x, y);
                }

                // Positions are compared exactly, so the marker shows only when Player.Cell holds
                // whole-number x and y with z equal to 0.
                if (Player.Cell == new Vector3(x, y, 0))
                {
                    DrawPlayer(MinimapContent.sprite.texture, x, y);
                }

                // The special room is marked in the same green as the player.
                if (Account.SpecRoom == new Vector3(x, y, 0))
                {
                    DrawPlayer(MinimapContent.sprite.texture, x, y);
                }
            }
        }

        // SetPixel changes are not shown until Apply uploads them.
        MinimapContent.sprite.texture.Apply();
    }
}
