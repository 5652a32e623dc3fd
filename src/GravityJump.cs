/*
 * Each physics step sets CharacterMotor.gravity1 and the particle effect from grounding and
 * NewCon.action: 150 with no particles normally, and 30000 with particles while airborne in the
 * chosen action state.
 */
using System;
using UnityEngine;

[Serializable]
public class GravityJump : MonoBehaviour
{
    public ParticleEmitter effect;
    public CharacterController check;
    public NewCon NewCon;

    public virtual void FixedUpdate()
    {
        // A grounded controller ends every step at 150, because both branches below raise gravity
        // only while airborne.
        if (check.isGrounded)
        {
            CharacterMotor.gravity1 = 150;
            effect.emit = false;
        }

        if (PlayerPrefs.GetString("Controls") == "Normal")
        {
            if (!NewCon.action)
            {
                CharacterMotor.gravity1 = 150;
                effect.emit = false;
            }

            if (NewCon.action)
            {
                if (!check.isGrounded)
                {
                    CharacterMotor.gravity1 = 30000;
                    effect.emit = true;
                }
            }
        }

        // Atomic inverts the input, so releasing action in the air brings the heavy gravity; any
        // other Controls value leaves airborne gravity as it was.
        if (PlayerPrefs.GetString("Controls") == "Atomic")
        {
            if (NewCon.action)
            {
                CharacterMotor.gravity1 = 150;
                effect.emit = false;
            }
            
            if (!NewCon.action)
            {
                if (!check.isGrounded)
                {
                    CharacterMotor.gravity1 = 30000;
                    effect.emit = true;
                }
            }
        }
    }
}
