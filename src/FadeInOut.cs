/*
 * Overloads that fade UI Text and Image alpha over a given time with CrossFadeAlpha, ignoring time
 * scale. They switch Buttons on or off by setting both interactable and enabled to the same value.
 */
using UnityEngine;
using UnityEngine.UI;

public class FadeInOut : MonoBehaviour
{
    public void CrossFade(Text[] text, float alpha, float time)
    {
        for (int i = 0; i < text.Length; i++)
        {
            if(text[i]!=null)
                 text[i].CrossFadeAlpha(alpha, time,true);
        }

    }

    /// <summary>
    /// Unlike the Text overload, this one has no null check, so every slot in Images must be
    /// filled.
    /// </summary>
    public void CrossFade(Image[] Images, float alpha, float time)
    {

        for (int i = 0; i < Images.Length; i++)
        {
            Images[i].CrossFadeAlpha(alpha, time,true);
        }

    }

    /// <summary>
    /// Buttons change state at once, and null slots are skipped.
    /// </summary>
    public void CrossFade(Button[] buttons, float time, bool value)
    {
        for (int i = 0; i < buttons.Length; i++)
        {
            if (buttons[i] != null)
            {
                buttons[i].interactable = value;
                buttons[i].enabled = value;
            }
        }

    }


    public void CrossFade(Text[] text, Image[] Images, float alpha, float time)
    {

        for (int i = 0; i < Images.Length; i++)
        {
            if (Images[i] != null)
                Images[i].CrossFadeAlpha(alpha, time,true);
        }

        for (int i = 0; i < text.Length; i++)
        {
            if (text[i] != null)
                text[i].CrossFadeAlpha(alpha, time,true);
        }
    }

    /// <summary>
    /// Buttons are switched first, then images and text fade. Slots in images must be non-null
    /// here, while null buttons and texts are skipped.
    /// </summary>
    public void CrossFade(Text[] text, Image[] images, Button[] buttons, float alpha, float time, bool value)
    {

        for (int i = 0; i < buttons.Length; i++)
        {
            if (buttons[i] != null)
            {
                buttons[i].interactable = value;
                buttons[i].enabled = value;
            }
        }

        for (int i = 0; i < images.Length; i++)
        {
            images[i].CrossFadeAlpha(alpha, time,true);
        }

        for (int i = 0; i < text.Length; i++)
        {
            if (text[i] != null)
                text[i].CrossFadeAlpha(alpha, time,true);
        }
    }

}
