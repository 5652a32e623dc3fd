/*
 * Shows TotalScore.score every frame, starts tinting pianofade toward colore after four seconds,
 * and loads scene 0 three seconds after that.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class FinalScoreText : MonoBehaviour
{
    public TextMesh finalscore;
    public GameObject pianofade;
    public Color colore;
    public Color colore2;
    public float fade;
    private int dofade;

    public FinalScoreText()
    {
        colore = Color.white;
        colore2 = Color.white;
        fade = 0.1f;
    }

    public virtual void Start()
    {
        StartCoroutine_Auto(reload());
    }

    public virtual void Update()
    {
        finalscore.text = TotalScore.score.ToString("0");

        if (dofade == 1)
        {
            // colore and colore2 both start white, so this tint changes nothing unless one of them
            // is set elsewhere, such as in the Inspector.
            colore2 = Color.Lerp(colore2, colore, fade);
            pianofade.GetComponent<Renderer>().material.SetColor("_TintColor", colore2);
        }
    }

    public virtual IEnumerator reload()
    {
        yield return new WaitForSeconds(4);
        dofade = 1;
        yield return new WaitForSeconds(3);
        Application.LoadLevel(0);
    }
}
