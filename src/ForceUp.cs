/*
 * Pushes its Rigidbody upward with force 5 every rendered frame.
 */
using System;
using UnityEngine;

[Serializable]
public class ForceUp : MonoBehaviour
{
    public virtual void Update()
    {
        GetComponent<Rigidbody>().AddForce(Vector3.up * 5);
    }
}
