/*
 * Drives a fade plane's colour and records level completion. While impatto is 0, the plane eases
 * toward colore. A trigger entry sets impatto to 1, shows fondopunti and switches Update to the
 * colore3 fade. The same trigger stores a completion flag keyed by difficulty and level index,
 * then returns to the menu scene eight seconds later.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class FadeAndLoad : MonoBehaviour
{
    public Renderer pianofade;
    public Color colore;
    public Color colore2;
    public Color colore3;
    public GameObject fondopunti;
    public float fade;
    public int impatto;

    public FadeAndLoad()
    {
        fade = 0.1f;
    }

    /// <summary>
    /// Unity runs this as a coroutine, so the flags are written at once and the wait delays only
    /// the scene load; another entry during the wait starts another timer and rewrites the same
    /// flag.
    /// </summary>
    public virtual IEnumerator OnTriggerEnter(Collider other)
    {
        impatto = 1;

        if (PlayerPrefs.GetString("Difficulty") == "Lento")
        {
            // Flag keys end in -1, -2 or -3 for Lento, Forte and Furioso; level index 5, or any
            // index not listed, writes no flag.
            if (Application.loadedLevel == 1) PlayerPrefs.SetInt("complete1-1", 1);
            if (Application.loadedLevel == 2) PlayerPrefs.SetInt("complete2-1", 1);
            if (Application.loadedLevel == 3) PlayerPrefs.SetInt("complete3-1", 1);
            if (Application.loadedLevel == 4) PlayerPrefs.SetInt("complete4-1", 1);
            if (Application.loadedLevel == 6) PlayerPrefs.SetInt("completeBonus-1", 1); 
        }

        if (PlayerPrefs.GetString("Difficulty") == "Forte")
        {
            if (Application.loadedLevel == 1) PlayerPrefs.SetInt("complete1-2", 1);
            if (Application.loadedLevel == 2) PlayerPrefs.SetInt("complete2-2", 1);
            if (Application.loadedLevel == 3) PlayerPrefs.SetInt("complete3-2", 1);
            if (Application.loadedLevel == 4) PlayerPrefs.SetInt("complete4-2", 1);
            if (Application.loadedLevel == 6) PlayerPrefs.SetInt("completeBonus-2", 1);
        }
        if (PlayerPrefs.GetString("Difficulty") == "Furioso")
        {
            if (Application.loadedLevel == 1) PlayerPrefs.SetInt("complete1-3", 1);
            if (Application.loadedLevel == 2) PlayerPrefs.SetInt("complete2-3", 1);
            if (Application.loadedLevel == 3) PlayerPrefs.SetInt("complete3-3", 1);
            if (Application.loadedLevel == 4) PlayerPrefs.SetInt("complete4-3", 1);
            if (Application.loadedLevel == 6) PlayerPrefs.SetInt("completeBonus-3", 1);
        }
        yield return new WaitForSeconds(8);
        Application.LoadLevel("MENU NEW");
    }

    public virtual void Update()
    {
        if (impatto == 0)
        {
            // Each frame closes 3% of the remaining gap, so colore2 approaches colore without ever
            // exactly reaching it.
            colore2 = Color.Lerp(colore2, colore, 0.03f);
            pianofade.material.SetColor("_Color", colore2);
        }

        if (impatto == 1)
        {
            fondopunti.GetComponent<Renderer>().enabled = true;
            colore2 = colore3;
            // With fade at 0.1, each frame closes 10% of what remains, so about 65% of the gap to
            // colore3 is gone after ten frames (1 - 0.9^10).
            colore = Color.Lerp(colore, colore3, fade);
            pianofade.material.SetColor("_Emission", colore);
            pianofade.material.SetColor("_Color", colore);
        }
        
        if (impatto == 3)
        {
            colore2 = Color.Lerp(colore2, Color.black, 0.03f);
            pianofade.material.SetColor("_Emission", colore2);
            pianofade.material.SetColor("_Color", colore2);
        }
    }
}
