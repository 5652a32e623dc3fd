/*
 * Ends a level run and saves its results. Update reloads LOADING on the Restart button when the
 * game is not paused. It starts finelivello once the player falls below altezzamorte or Death.dead
 * is set. finelivello copies the run's figures from NewScore, Valori and SonicBoom, shows them
 * through the score camera's text meshes, adds them to lifetime totals and updates the best score
 * for the current difficulty and level index. After five seconds it counts a fall and loads
 * LOADING. livellofinito limits this work to one pass per scene load.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class LoadAndScore_legacy : MonoBehaviour
{
    public int livello;
    public int altezzamorte;
    public Transform giocatore;
    public Camera scorecamera;
    public TextMesh testovelocita;
    public TextMesh testodistanza;
    public TextMesh testobonus;
    public TextMesh testogold;
    public TextMesh testopunti;
    public Color colorgold;
    public Color colorbonus;
    /// <summary>
    /// Stays 0 until finelivello runs; once it is 1, every later call returns at once.
    /// </summary>
    public int livellofinito;
    /// <summary>
    /// Static, so the last run's values persist across scene loads until they are overwritten.
    /// </summary>
    public static int punteggio;
    public static int bonus;

    static LoadAndScore_legacy()
    {
        punteggio = 0;
        bonus = 0;
    }

    public virtual void Start()
    {
        // The score camera stays off during play and is switched on only when the level ends.
        scorecamera.enabled = false;
    }

    public virtual void Update()
    {
        if (Input.GetButton("Restart"))
        {
            // Restarting skips every saved total and best score, and does not increment fallen.
            if (!PauseTime.paused)
            {
                Application.LoadLevel("LOADING");
            }
        }

        // This stays true on every frame after the fall, so a new coroutine starts each frame; the
        // livellofinito guard makes all but the first end immediately.
        if (giocatore.position.y < altezzamorte || Death.dead)
        {
            StartCoroutine_Auto(finelivello());
        }
    }

    public virtual IEnumerator finelivello()
    {
        if (livellofinito == 0)
        {
            bonus = NewScore.bonusPoints;
            // The score is copied once here, so later changes to Valori.punteggio alter neither
            // the displayed nor the saved score.
            punteggio = Valori.punteggio;
            livellofinito = 1;
            scorecamera.enabled = true;
            testovelocita.text = Valori.velocita.ToString("0.0");
            testodistanza.text = Valori.distanza.ToString("0.0");
            // The bonus line shows bonus followed by Valori.puntiBonus, for example "12 = 600" for
            // 12 and 600.
            testobonus.text = bonus.ToString("0") + " = " + Valori.puntiBonus;
            testogold.text = SonicBoom.gold.ToString("");
            testopunti.text = punteggio.ToString("");
            // checked makes an overflowing sum throw OverflowException, which ends this coroutine
            // before the remaining saves, the wait and the scene load.
            PlayerPrefs.SetInt("totalDistance", checked(PlayerPrefs.GetInt("totalDistance") + Valori.distanza));
            PlayerPrefs.SetInt("totalGold", checked(PlayerPrefs.GetInt("totalGold") + SonicBoom.gold));
            PlayerPrefs.SetInt("totalDots", checked(PlayerPrefs.GetInt("totalDots") + bonus));
            // The comparison is strict, so an equal gold count leaves bestGold unchanged; a
            // missing key reads as 0, so the first run with any gold sets it.
            if (SonicBoom.gold > PlayerPrefs.GetInt("bestGold"))
            {
                PlayerPrefs.SetInt("bestGold", SonicBoom.gold);
            }
            // Best-score keys end in -1, -2 or -3 for Lento, Forte and Furioso; level indices 1 to
            // 4 use scoreN, 5 uses random and 6 uses bonus. For example, a Forte run on level 3
            // scoring 5200 against a stored 4800 writes 5200 to score3-2 and appends the best
            // marker to the score text.
            if (PlayerPrefs.GetString("Difficulty") == "Lento")
            {
                if (Application.loadedLevel == 1)
                {
                    if (punteggio > PlayerPrefs.GetInt("score1-1"))
                    {
                        PlayerPrefs.SetInt("score1-1", punteggio);
                        // Only a strictly higher score is saved and marked; a tie leaves the plain
                        // score shown.
                        testopunti.text = punteggio.ToString("") + "\n best!";
                    }
                }
                if (Application.loadedLevel == 2)
                {
                    if (punteggio > PlayerPrefs.GetInt("score2-1"))
                    {
                        PlayerPrefs.SetInt("score2-1", punteggio);
                        testopunti.text = punteggio.ToString("") + "\n best!";
                    }
                }
                if (Application.loadedLevel == 3)
                {
                    if (punteggio > PlayerPrefs.GetInt("score3-1"))
                    {
                        PlayerPrefs.SetInt("score3-1", punteggio);
                        testopunti.text = punteggio.ToString("") + "\n best!";
                    }
                }
                if (Application.loadedLevel == 4)
                {
                    if (punteggio > PlayerPrefs.GetInt("score4-1"))
                    {
                        PlayerPrefs.SetInt("score4-1", punteggio);
                        testopunti.text = punteggio.ToString("") + "\n best!";
                    }
                }
                if (Application.loadedLevel == 5)
                {
                    if (punteggio > PlayerPrefs.GetInt("random-1"))
                    {
                        PlayerPrefs.SetInt("random-1", punteggio);
                        testopunti.text = punteggio.ToString("") + "\n best!";
                    }

                    // This flag depends only on the score passing 10000, not on beating the stored
                    // best, so 10001 sets it and 10000 does not.
                    if (punteggio > 10000)
                    {
                        PlayerPrefs.SetInt("completeRandom-1", 1);
                    }
                }
                if (Application.loadedLevel == 6)
                {
                    if (punteggio > PlayerPrefs.GetInt("bonus-1"))
                    {
                        PlayerPrefs.SetInt("bonus-1", punteggio);
                        testopunti.text = punteggio.ToString("") + "\n best!";
                    }
                }
            }
            // Same layout as the Lento block, with the -2 suffix.
            if (PlayerPrefs.GetString("Difficulty") == "Forte")
            {
                if (Application.loadedLevel == 1)
                {
                    if (punteggio > PlayerPrefs.GetInt("score1-2"))
                    {
                        PlayerPrefs.SetInt("score1-2", punteggio);
                        testopunti.text = punteggio.ToString("") + "\n best!";
                    }
                }
                if (Application.loadedLevel == 2)
                {
                    if (punteggio > PlayerPrefs.GetInt("score2-2"))
                    {
                        PlayerPrefs.SetInt("score2-2", punteggio);
                        testopunti.text = punteggio.ToString("") + "\n best!";
                    }
                }
                if (Application.loadedLevel == 3)
                {
                    if (punteggio > PlayerPrefs.GetInt("score3-2"))
                    {
                        PlayerPrefs.SetInt("score3-2", punteggio);
                        testopunti.text = punteggio.ToString("") + "\n best!";
                    }
                }
                if (Application.loadedLevel == 4)
                {
                    if (punteggio > PlayerPrefs.GetInt("score4-2"))
                    {
                        PlayerPrefs.SetInt("score4-2", punteggio);
                        testopunti.text = punteggio.ToString("") + "\n best!";
                    }
                }
                if (Application.loadedLevel == 5)
                {
                    if (punteggio > PlayerPrefs.GetInt("random-2"))
                    {
                        PlayerPrefs.SetInt("random-2", punteggio);
                        testopunti.text = punteggio.ToString("") + "\n best!";
                    }
                    if (punteggio > 10000)
                    {
                        PlayerPrefs.SetInt("completeRandom-2", 1);
                    }
                }
                if (Application.loadedLevel == 6)
                {
                    if (punteggio > PlayerPrefs.GetInt("bonus-2"))
                    {
                        PlayerPrefs.SetInt("bonus-2", punteggio);
                        testopunti.text = punteggio.ToString("") + "\n best!";
                    }
                }
            }
            // Same layout again, with the -3 suffix; a Difficulty value matching none of the three
            // names saves no best score.
            if (PlayerPrefs.GetString("Difficulty") == "Furioso")
            {
                if (Application.loadedLevel == 1)
                {
                    if (punteggio > PlayerPrefs.GetInt("score1-3"))
                    {
                        PlayerPrefs.SetInt("score1-3", punteggio);
                        testopunti.text = punteggio.ToString("") + "\n best!";
                    }
                }
                if (Application.loadedLevel == 2)
                {
                    if (punteggio > PlayerPrefs.GetInt("score2-3"))
                    {
                        PlayerPrefs.SetInt("score2-3", punteggio);
                        testopunti.text = punteggio.ToString("") + "\n best!";
                    }
                }
                if (Application.loadedLevel == 3)
                {
                    if (punteggio > PlayerPrefs.GetInt("score3-3"))
                    {
                        PlayerPrefs.SetInt("score3-3", punteggio);
                        testopunti.text = punteggio.ToString("") + "\n best!";
                    }
                }
                if (Application.loadedLevel == 4)
                {
                    if (punteggio > PlayerPrefs.GetInt("score4-3"))
                    {
                        PlayerPrefs.SetInt("score4-3", punteggio);
                        testopunti.text = punteggio.ToString("") + "\n best!";
                    }
                }
                if (Application.loadedLevel == 5)
                {
                    if (punteggio > PlayerPrefs.GetInt("random-3"))
                    {
                        PlayerPrefs.SetInt("random-3", punteggio);
                        testopunti.text = punteggio.ToString("") + "\n best!";
                    }

                    if (punteggio > 10000)
                    {
                        PlayerPrefs.SetInt("completeRandom-3", 1);
                    }
                }
                if (Application.loadedLevel == 6)
                {
                    if (punteggio > PlayerPrefs.GetInt("bonus-3"))
                    {
                        PlayerPrefs.SetInt("bonus-3", punteggio);
                        testopunti.text = punteggio.ToString("") + "\n best!";
                    }
                }
            }
            // The gold and bonus lines take their highlight colours only once the result screen is
            // filled in.
            testogold.GetComponent<Renderer>().material.color = colorgold;
            testobonus.GetComponent<Renderer>().material.color = colorbonus;
            // The five-second pause keeps the results visible before fallen is incremented and
            // LOADING reloads.
            yield return new WaitForSeconds(5);
            // fallen counts every level end reached this way, whether by dropping below
            // altezzamorte or by Death.dead.
            PlayerPrefs.SetInt("fallen", checked(PlayerPrefs.GetInt("fallen") + 1));
            Application.LoadLevel("LOADING");
        }
    }
}
