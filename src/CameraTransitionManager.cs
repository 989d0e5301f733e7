/*
 * Plays full-screen camera transitions by animating a material's _Cutoff value over time and
 * drawing every camera frame through that material. Each of the four public transition methods can
 * swap in a transition texture and sets _FadeSolidColour to 0 or 1. It then starts a LerpFloat
 * coroutine that runs between the stored minimum and maximum cutoff in one direction. Each frame
 * the coroutine pushes its current value through FadeValueChanged, and at the end FadeFinished
 * writes the exact end value before the caller's callback runs. OnRenderImage passes the
 * camera-to-world matrix and blits the frame through the material, reading the Camera component on
 * the same GameObject.
 */
using System;
using System.Collections;
using KWCore.Utils;
using UnityEngine;

public class CameraTransitionManager : MonoSingleton<CameraTransitionManager>
{
    /// <summary>
    /// The public transition methods and OnRenderImage do nothing while this is unassigned.
    /// </summary>
    [SerializeField] private Material m_material;
    /// <summary>
    /// The cutoff range defaults to 0 to 1: the Down methods animate from minimum to maximum, and
    /// the Up methods animate back from maximum to minimum.
    /// </summary>
    private float m_cutOffMin;
    private float m_cutOffMax = 1.0f;

    /// <summary>
    /// Sets the material to the non-solid mode with _Cutoff 0, whatever values the material asset
    /// already holds.
    /// </summary>
    protected override void Init()
    {
        m_material.SetInt("_FadeSolidColour", 0);
        m_material.SetFloat("_Cutoff", 0);
    }

    /// <summary>
    /// Because the parameters are ints, only whole-number bounds can be stored, such as 0 and 1.
    /// </summary>
    public void SetCutOffMinMax(int min, int max)
    {
        m_cutOffMin = min;
        m_cutOffMax = max;
    }

    public void TransitionDown(float time, Action finishedCallback = null, AnimationCurve animationCurve = null, Texture fadeTexture = null)
    {
        if (m_material)
        {
            // Without a texture argument, the texture already on the material is kept.
            if (fadeTexture)
            {
                m_material.SetTexture("_TransitionTex", fadeTexture);
            }

            m_material.SetInt("_FadeSolidColour", 0);
            // Nothing stops an earlier coroutine, so overlapping transitions both write _Cutoff.
            StartCoroutine(LerpFloat(m_cutOffMin, m_cutOffMax, time, animationCurve, FadeValueChanged, value =>
            {
                FadeFinished(value);
                finishedCallback?.Invoke();
            }));
        }
    }

    public void TransitionUp(float time, Action finishedCallback = null, AnimationCurve animationCurve = null, Texture fadeTexture = null)
    {
        if (m_material)
        {
            if (fadeTexture)
            {
                m_material.SetTexture("_TransitionTex", fadeTexture);
            }
            // Same as TransitionDown but runs from maximum back to minimum.
            m_material.SetInt("_FadeSolidColour", 0);
            StartCoroutine(LerpFloat(
                m_cutOffMax,
                m_cutOffMin,
                time,
                animationCurve,
                FadeValueChanged,
                value =>
                {
                    FadeFinished(value);
                    finishedCallback?.Invoke();
                }
            ));
        }
    }

    public void FadeDown(float time, Action finishedCallback = null, AnimationCurve animationCurve = null, Texture fadeTexture = null)
    {
        if (m_material)
        {
            if (fadeTexture)
            {
                m_material.SetTexture("_TransitionTex", fadeTexture);
            }
            // Same direction as TransitionDown, but with _FadeSolidColour set to 1.
            m_material.SetInt("_FadeSolidColour", 1);
            StartCoroutine(LerpFloat(
                m_cutOffMin,
                m_cutOffMax,
                time,
                animationCurve,
                FadeValueChanged,
                value =>
                {
                    FadeFinished(value);
                    finishedCallback?.Invoke();
                }
            ));
        }
    }

    public void FadeUp(float time, Action finishedCallback = null, AnimationCurve animationCurve = null, Texture fadeTexture = null)
    {
        if (m_material) 
        {
            if (fadeTexture)
            {
                m_material.SetTexture("_TransitionTex", fadeTexture);
            }
            // Solid-colour mode running from maximum back to minimum.
            m_material.SetInt("_FadeSolidColour", 1);
            StartCoroutine(LerpFloat(
                m_cutOffMax,
                m_cutOffMin,
                time,
                animationCurve,
                FadeValueChanged,
                value =>
                {
                    FadeFinished(value);
                    finishedCallback?.Invoke();
                }
            ));
        }
    }

    /// <summary>
    /// Receives the exact end value from LerpFloat, so _Cutoff finishes on the bound even if the
    /// last frame's value differed.
    /// </summary>
    private void FadeFinished(float value)
    {
        m_material.SetFloat("_Cutoff", value);
    }

    private void FadeValueChanged(float value)
    {
        m_material.SetFloat("_Cutoff", value);
    }

    /// <summary>
    /// Unity calls this after the camera renders.
    /// </summary>
    private void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        if (m_material)
        {
            m_material.SetMatrix("_CamToWorld", GetComponent<Camera>().cameraToWorldMatrix);
            Graphics.Blit(source, destination, m_material);
        }
    }

    /// <summary>
    /// Advances by frame time; without a curve it interpolates linearly. Example: duration 0.5 and
    /// deltaTime 0.2 give journey 0.2, 0.4, 0.6, so percent is 0.4, 0.8, then 1 when clamped, and
    /// the loop ends once journey exceeds duration.
    /// </summary>
    public IEnumerator LerpFloat(float startValue, float endValue, float duration, AnimationCurve curve, Action<float> valueChangedCallback, Action<float> finishedCallback = null, bool clamp = true)
    {
        var journey = 0f;
        float currentValue = 0;
        // Using <= means at least one frame runs even when duration is 0.
        while (journey <= duration)
        {
            journey += Time.deltaTime; 

            var percent = clamp ? Mathf.Clamp01(journey / duration) : (journey / duration);

            currentValue = clamp ? Mathf.Lerp(startValue, endValue, curve?.Evaluate(percent) ?? percent) : Mathf.LerpUnclamped(startValue, endValue, curve?.Evaluate(percent) ?? percent);
            valueChangedCallback(currentValue);
            
            // Waits one frame before the next step.
            yield return null;  
        }
        // Forces the end value so a curve that does not end at 1, or an unclamped overshoot, still
        // finishes exactly on endValue.
        currentValue = endValue;
        finishedCallback?.Invoke(currentValue);
    }
}
