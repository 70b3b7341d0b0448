/*
 * Coroutines that step an anchored position or an Image's alpha linearly once per frame, using
 * Time.deltaTime. MoveTo needs a RectTransform, or the cast throws. FadeTo keeps red, green and
 * blue.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Coroutines that move or fade UI evenly over time and end exactly on the target.
/// </summary>
public static class Actions
{
    public static IEnumerator MoveTo(GameObject target, Vector2 position, float time)
    {
        RectTransform rect = (RectTransform)target.transform;
        Vector2 from = rect.anchoredPosition;
        for (float t = 0; t < time; t += Time.deltaTime)
        {
            rect.anchoredPosition = Vector2.Lerp(from, position, t / time);
            yield return null;
        }
        // Set after the loop, since the last step lerps at a t still below time; a time of 0 or
        // less skips the loop and jumps straight here.
        rect.anchoredPosition = position;
    }

    public static IEnumerator FadeTo(Image image, float alpha, float time)
    {
        Color from = image.color;
        Color to = new Color(from.r, from.g, from.b, alpha);
        for (float t = 0; t < time; t += Time.deltaTime)
        {
            image.color = Color.Lerp(from, to, t / time);
            yield return null;
        }
        image.color = to;
    }
}
