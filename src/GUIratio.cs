/*
 * Once on Awake, sets the x scale to the y scale divided by the main camera's aspect.
 */
using System;
using UnityEngine;

[Serializable]
public class GUIratio : MonoBehaviour
{
    public virtual void Awake()
    {
        RefreshAspect();
    }

    public virtual void RefreshAspect()
    {
        // At 16:9 this is 0.5625, so a y scale of 2 gives x 1.125.
        float aspect_ratio = 1 / Camera.main.aspect;
        float screen_ratio = transform.localScale.y * aspect_ratio;
        Vector3 scale = transform.localScale;
        scale.x = screen_ratio;
        transform.localScale = scale;
    }
}
