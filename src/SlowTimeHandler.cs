/*
 * While SlowMotion is set, eases Time.timeScale down toward MinTimeScaleToReach. Once timeScale is
 * within 0.1 of it, a timer of SlowmotionTime real seconds clears SlowMotion, and timeScale then
 * eases back to NormalTime. fixedDeltaTime is kept at 0.02 times timeScale, so physics keeps the
 * same steps per game second. done lets the timer start only once per slowdown and is cleared when
 * timeScale equals NormalTime again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.SocialPlatforms.Impl;

public class SlowTimeHandler : MonoBehaviour
{
    public float MinTimeScaleToReach;
    public float NormalTime;
    public bool SlowMotion;
    public bool done;
    public float SlowmotionTime;


    void Start()
    {
       
    }
    IEnumerator BackToNormalTime()
    {
        yield return new WaitForSecondsRealtime(SlowmotionTime);
        SlowMotion = false;
    }


    // Update is called once per frame
    void Update()
    {
        // Lerp only approaches its target, so easing stops within 0.1: with a target of 0.2 it
        // stops below 0.3. The factor uses fixedDeltaTime, which shrinks as time slows.
        if (SlowMotion && Time.timeScale>= MinTimeScaleToReach +0.1f)
        {
            Time.timeScale = Mathf.Lerp(Time.timeScale, MinTimeScaleToReach, Time.fixedDeltaTime * 5);
            Time.fixedDeltaTime = 0.02f * Time.timeScale;
        }
        else if (Time.timeScale< MinTimeScaleToReach + 0.1f && !done)
        {
            done = true;
            StartCoroutine("BackToNormalTime");
        }


        if (!SlowMotion && Time.timeScale != NormalTime)
        {
            Time.timeScale = Mathf.Lerp(Time.timeScale, NormalTime, Time.fixedDeltaTime * 5);
            Time.fixedDeltaTime = Time.timeScale * 0.02f;
        }
        else if (Time.timeScale == NormalTime && done)
        {
            done = false;
        }
      
        
    }
}
