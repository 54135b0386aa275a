using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// On scene start, fades in from black. FadeTo fades to black and then loads the named scene.
/// </summary>
public class Fader : MonoBehaviour { // fades the screen for the transition to the next scene

    public Image ImageFader;
    public AnimationCurve ImageCurve;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(FadeIn());
    }
    //Call this function for fade While loading scan
    public void FadeTo(string ScaneName)
    {
        StartCoroutine(FadeOut(ScaneName));
    }

    /// <summary>
    /// t runs from 1 down to 0 over about one second of scaled time. ImageCurve maps t to the alpha
    /// of a black overlay.
    /// </summary>
    IEnumerator FadeIn()
    {
        float t = 1f;

        while(t > 0f)
        {
            t -= Time.deltaTime;
            float a = ImageCurve.Evaluate(t);
            ImageFader.color = new Color(0f, 0f, 0f, a);
            yield return 0;
        }
    }

    /// <summary>
    /// The scene loads only after t reaches 1, so the screen is fully covered when the load starts.
    /// </summary>
    IEnumerator FadeOut(string scenename)
    {
        float t = 0f;

        while (t < 1f)
        {
            t += Time.deltaTime;
            float a = ImageCurve.Evaluate(t);
            ImageFader.color = new Color(0f, 0f, 0f, a);
            yield return 0;
        }

        SceneManager.LoadScene(scenename);
    }
}
