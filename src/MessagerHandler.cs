/*
 * Shows a text banner that fades in, holds, then fades out, with the alpha of both background and
 * text following the sine of a counter.
 */
using UnityEngine;
using UnityEngine.UI;

public class MessagerHandler : MonoBehaviour
{
    float counter;

    float showCounter;

    public Image Background;

    public Text Text;

    bool started;

    public void Show(string text)
    {
        // Calling Show again restarts the cycle from zero.
        Text.text = text;
        counter = 0;
        showCounter = 0;
        started = true;
        gameObject.SetActive(true);
    }

    void Update()
    {
        if (!started)
        {
            return;
        }

        if (counter >= Mathf.PI)
        {
            started = false;
            gameObject.SetActive(false);
        }
        else
        {
            // counter rises to pi/2, where alpha is full, and holds there while showCounter adds
            // about one second. It then continues to pi, where alpha is back to zero and the
            // banner hides: about pi+1 seconds in all.
            if (counter >= Mathf.PI / 2f && showCounter <= 1)
            {
                showCounter += Time.deltaTime;
            }
            else
            {
                counter += Time.deltaTime;
            }
            Background.color = new Color(Background.color.r, Background.color.g, Background.color.b, Mathf.Sin(counter));
            Text.color = new Color(Text.color.r, Text.color.g, Text.color.b, Mathf.Sin(counter));
           
        }
        
    }
}
