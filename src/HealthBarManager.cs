/*
 * Draws a camera-facing health bar whose fill slides toward the latest health ratio in 0.01 steps
 * every 0.01 seconds, while its colour jumps straight to that ratio. SetHealthBar sets the target
 * and restarts the slide. At spawn the target is 1 and the fill is 0, so the bar fills up.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HealthBarManager : MonoBehaviour {

    public Image HealthBarAmount;
    public Color Y_FullColor = Color.green;
    public Color Y_ZeroColor = Color.red;

    Camera MainCamera;

    float Y_NewHealthAmount ;
    float Y_CurrentHealthAmount ;

    // Use this for initialization
    void Start ()
    {
        Y_NewHealthAmount = 1;
        Y_CurrentHealthAmount = 0;

        MainCamera = Camera.main;

        StartCoroutine(ChangeHealthBar());
        
    }

    void CourentHealthBar()
    {
        HealthBarAmount.fillAmount = Y_CurrentHealthAmount;
        HealthBarAmount.color = Color.Lerp(Y_ZeroColor, Y_FullColor, Y_NewHealthAmount);
    }
	
	// Update is called once per frame
	void Update () {

        // Orients the bar from the camera's rotation each frame so it stays flat to the view.
        transform.LookAt(transform.position + MainCamera.transform.rotation * Vector3.back, MainCamera.transform.rotation * Vector3.down);
    }

    public void SetHealthBar(float _Health, float _FullHealth)
    {
        // Taking a full bar to 50 of 100 health sets the target to 0.5, so the fill drops through
        // about 50 steps.
        Y_NewHealthAmount = _Health / _FullHealth;
        // The slide still running from an earlier change stops, so only one steps the fill.
        StopAllCoroutines();
        StartCoroutine(ChangeHealthBar());
    }

    IEnumerator ChangeHealthBar()
    {
        while (Y_CurrentHealthAmount < Y_NewHealthAmount )
        {
            Y_CurrentHealthAmount += .01f;
            CourentHealthBar();
            yield return new WaitForSeconds(.01f);
        }
        while (Y_CurrentHealthAmount > Y_NewHealthAmount)
        {
            Y_CurrentHealthAmount -= .01f; 
            CourentHealthBar();
            yield return new WaitForSeconds(.01f);
        }
    }
}
