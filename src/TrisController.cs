/*
 * Runs a tic-tac-toe round on a 3x3 grid stored row by row in matrice, where 0 is empty, 1 is the
 * player's X and 2 is the opponent's O. A click goes through CliccaHotspot to Compari, which fades
 * the mark in. The fade's completion callback hands the turn over, and Update then plays the
 * opponent through TurnoAvversario. After each placement ControllaSeVinto either fades in a
 * winning line and resets through Ripeti when that fade ends, or calls Pareggio on a full board.
 * cantTouch, tuoTurno and vinto are the shared state that gates input and turns.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class TrisController : MonoBehaviour
{
    /// <summary>
    /// Indexed by the winner's value, so entries 1 and 2 give the line colour for the player and
    /// for the opponent.
    /// </summary>
    public Color[] colori;
    /// <summary>
    /// xObj and oObj hold one object per cell and are indexed like matrice.
    /// </summary>
    public GameObject[] xObj;
    public GameObject[] oObj;
    /// <summary>
    /// Eight lines: 0 to 2 are the rows, 3 to 5 the columns, 6 the 0-4-8 diagonal and 7 the 2-4-6
    /// diagonal, matching lineaVincente.
    /// </summary>
    public GameObject[] lineeVittoria;

    /// <summary>
    /// Indices used: 0 player win, 1 draw, 2 opponent win, 3 placement sound.
    /// </summary>
    public AudioClip[] suoni;

    /// <summary>
    /// True while a mark is fading in or a round has ended, and CliccaHotspot ignores clicks while
    /// it is set.
    /// </summary>
    public bool cantTouch;
    bool vinto;
    int doveMetteNemico;
    //qua vanno messi i cerchi X e gli O
    public System.Int32[] matrice = new System.Int32[9];
    /// <summary>
    /// While this is false, Update asks the opponent to move on every frame.
    /// </summary>
    public bool tuoTurno = true;

    /// <summary>
    /// val is the cell index from 0 to 8. A click on an occupied cell or during the opponent's turn
    /// does nothing.
    /// </summary>
    public void CliccaHotspot(int val)
    {
        // se il bool è true non può premere
        if (cantTouch) return;

        //qua controlla quale ha premuto e modifica il valore nella matrice al valore giusto
        if (tuoTurno && matrice[val] == 0)
        {
            Singleton<Controller>.Instance.Vibra(7);
            Compari(1, val);
            // The board is checked right away, before the fade ends, so a win or a full board is
            // caught while the X is still appearing.
            ControllaSeVinto();
        }
    }

    void Update()
    {
        if (!tuoTurno)
        {
            // TurnoAvversario sets tuoTurno back to true after placing, so it moves once per turn.
            // After a win or on a full board it does nothing.
            TurnoAvversario();
        }
    }

    void TurnoAvversario()
    {

        // Blocking rule: each pattern is two player marks in a line with the free cell at one end,
        // and the first match in this order wins. For example, X in 0 and 1 with 2 empty puts the
        // O in 2. Every pattern requires its target cell to be empty, so the loop then ends at
        // once.
        if (!vinto && !IsPieno())
        {
            //calcola dove mettere il valore: se il player ha fatto 2 in fila il pc va a mettere dove deve in terza
            do
            {
                if (matrice[0] == 1 && matrice[1] == 1 && matrice[2] == 0)
                {
                    doveMetteNemico = 2;
                }
                else if (matrice[3] == 1 && matrice[4] == 1 && matrice[5] == 0)
                {
                    doveMetteNemico = 5;
                }
                else if (matrice[6] == 1 && matrice[7] == 1 && matrice[8] == 0)
                {
                    doveMetteNemico = 8;
                }
                else if (matrice[2] == 1 && matrice[1] == 1 && matrice[0] == 0)
                {
                    doveMetteNemico = 0;
                }
                else if (matrice[5] == 1 && matrice[4] == 1 && matrice[3] == 0)
                {
                    doveMetteNemico = 3;
                }
                else if (matrice[8] == 1 && matrice[7] == 1 && matrice[6] == 0)
                {
                    doveMetteNemico = 6;
                }
                else if (matrice[0] == 1 && matrice[3] == 1 && matrice[6] == 0)
                {
                    doveMetteNemico = 6;
                }
                else if (matrice[1] == 1 && matrice[4] == 1 && matrice[7] == 0)
                {
                    doveMetteNemico = 7;
                }
                else if (matrice[2] == 1 && matrice[5] == 1 && matrice[8] == 0)
                {
                    doveMetteNemico = 8;
                }
                else if (matrice[6] == 1 && matrice[3] == 1 && matrice[0] == 0)
                {
                    doveMetteNemico = 0;
                }
                else if (matrice[7] == 1 && matrice[4] == 1 && matrice[1] == 0)
                {
                    doveMetteNemico = 1;
                }
                else if (matrice[8] == 1 && matrice[5] == 1 && matrice[2] == 0)
                {
                    doveMetteNemico = 2;
                }
                else if (matrice[0] == 1 && matrice[4] == 1 && matrice[8] == 0)
                {
                    doveMetteNemico = 8;
                }
                else if (matrice[8] == 1 && matrice[4] == 1 && matrice[0] == 0)
                {
                    doveMetteNemico = 0;
                }
                else if (matrice[2] == 1 && matrice[4] == 1 && matrice[6] == 0)
                {
                    doveMetteNemico = 6;
                }
                else if (matrice[6] == 1 && matrice[4] == 1 && matrice[2] == 0)
                {
                    doveMetteNemico = 2;
                }
                else
                {
                    // The integer overload excludes 9 and gives 0 to 8. The loop redraws until it
                    // hits an empty cell, and one exists because IsPieno was false.
                    doveMetteNemico = UnityEngine.Random.Range(0, 9);
                }
            }
            while (matrice[doveMetteNemico] != 0);

            Compari(2, doveMetteNemico);

            // This is set before the O finishes fading in, so the opponent is not run again on the
            // next frame.
            tuoTurno = true;
            ControllaSeVinto();
        }
    }

    bool IsPieno()
    {
        //qua controlla se ci sono ancora caselle libere

        int contaPieni = 0;

        // The board counts as full only when all nine cells are non-zero.
        for (int a = 0; a < 9; a++)
        {
            if (matrice[a] != 0) contaPieni++;
        }

        return contaPieni == 9;
    }

    /// <summary>
    /// cosa must be 1 or 2, because t is only assigned for those values, and dove is the cell
    /// index. The mark starts transparent and its alpha fades to 1 over 0.5 seconds.
    /// </summary>
    public void Compari(int cosa, int dove)
    {
        //funzione che fa comparire x o o nella casella scelta, animandola con una dissolvenza
        cantTouch = true;

        GameObject t = null;

        if (cosa == 1) t = xObj[dove];
        if (cosa == 2) t = oObj[dove];

        t.GetComponent<Image>().color = new Color(1f,1f,1f,0f);

        Singleton<GestoreSuoni>.Instance.Play(suoni[3], 1.0f, 0.2f, 1.0f, 0, false);

        // When the X has faded in, TuoTurno passes the turn to the opponent.
        if (cosa == 1) LeanTween.alpha(t.GetComponent<RectTransform>(), 1f, 0.5f).setOnComplete(CanPlay).setOnComplete(TuoTurno);
        if (cosa == 2) LeanTween.alpha(t.GetComponent<RectTransform>(), 1f, 0.5f).setOnComplete(CanPlay).setOnComplete(SuoTurno);
        t.SetActive(true);

        // The cell is written in the same call, so a ControllaSeVinto call made right after
        // Compari already sees the new mark.
        matrice[dove] = cosa;
    }

    void TuoTurno()
    {
        // A win found during the fade leaves tuoTurno true, so the opponent does not move.
        if(!vinto) tuoTurno = false;
    }

    void SuoTurno()
    {
        // After an opponent win, cantTouch stays true until Ripeti runs.
        if (!vinto)
        {
            tuoTurno = true;
            cantTouch = false;

        }
    }

    void CanPlay()
    {
        cantTouch = false;
    }

    public void ControllaSeVinto()
    {
        // -1 means no line was found. Later checks overwrite earlier ones, so when two lines are
        // complete the last one listed is shown.
        int lineaVincente = -1;
        int vincitore = 0;

        if (matrice[0] == 1 && matrice[1] == 1 && matrice[2] == 1)
        {
            vincitore = 1;
            lineaVincente = 0;
        }

        if (matrice[3] == 1 && matrice[4] == 1 && matrice[5] == 1)
        {
            vincitore = 1;
            lineaVincente = 1;
        }

        if (matrice[6] == 1 && matrice[7] == 1 && matrice[8] == 1)
        {
            vincitore = 1;
            lineaVincente = 2;
        }

        if (matrice[0] == 1 && matrice[3] == 1 && matrice[6] == 1)
        {
            vincitore = 1;
            lineaVincente = 3;
        }

        if (matrice[1] == 1 && matrice[4] == 1 && matrice[7] == 1)
        {
            vincitore = 1;
            lineaVincente = 4;
        }

        if (matrice[2] == 1 && matrice[5] == 1 && matrice[8] == 1)
        {
            vincitore = 1;
            lineaVincente = 5;
        }

        if (matrice[0] == 1 && matrice[4] == 1 && matrice[8] == 1)
        {
            vincitore = 1;
            lineaVincente = 6;
        }

        if (matrice[2] == 1 && matrice[4] == 1 && matrice[6] == 1)
        {
            vincitore = 1;
            lineaVincente = 7;
        }

        // The same eight lines are checked for the opponent's value 2.
        if (matrice[0] == 2 && matrice[1] == 2 && matrice[2] == 2)
        {
            vincitore = 2;
            lineaVincente = 0;
        }

        if (matrice[3] == 2 && matrice[4] == 2 && matrice[5] == 2)
        {
            vincitore = 2;
            lineaVincente = 1;
        }

        if (matrice[6] == 2 && matrice[7] == 2 && matrice[8] == 2)
        {
            vincitore = 2;
            lineaVincente = 2;
        }

        if (matrice[0] == 2 && matrice[3] == 2 && matrice[6] == 2)
        {
            vincitore = 2;
            lineaVincente = 3;
        }

        if (matrice[1] == 2 && matrice[4] == 2 && matrice[7] == 2)
        {
            vincitore = 2;
            lineaVincente = 4;
        }

        if (matrice[2] == 2 && matrice[5] == 2 && matrice[8] == 2)
        {
            vincitore = 2;
            lineaVincente = 5;
        }

        if (matrice[0] == 2 && matrice[4] == 2 && matrice[8] == 2)
        {
            vincitore = 2;
            lineaVincente = 6;
        }

        if (matrice[2] == 2 && matrice[4] == 2 && matrice[6] == 2)
        {
            vincitore = 2;
            lineaVincente = 7;
        }

        if (lineaVincente >= 0)
        {
            // The line starts in the winner's colour at alpha 0 and fades in over 0.8 seconds.
            // Ripeti clears the board when the fade ends.
            lineeVittoria[lineaVincente].GetComponent<Image>().color = new Color(colori[vincitore].r, colori[vincitore].g, colori[vincitore].b, 0f);
            lineeVittoria[lineaVincente].SetActive(true);
            LeanTween.alpha(lineeVittoria[lineaVincente].GetComponent<RectTransform>(), 1f, 0.8f).setOnComplete(Ripeti);

            if (vincitore == 1) Singleton<GestoreSuoni>.Instance.Play(suoni[0], 1f, 0.0f, 1f, 1, false);
            if (vincitore == 2) Singleton<GestoreSuoni>.Instance.Play(suoni[2], 1f, 0.0f, 1f, 1, false);

            // vinto also stops TuoTurno and SuoTurno from changing turns while the winning line
            // fades.
            cantTouch = true;
            tuoTurno = true;
            vinto = true;

        }
        else
        if (IsPieno()) Pareggio();
    }


    /// <summary>
    /// Empties the board, hides every mark and line, and gives the first move to the player.
    /// </summary>
    public void Ripeti()
    {
        cantTouch = false;
        tuoTurno = true;

        for(int a = 0; a <9; a++)
        {
            // A fade still running (the last X of a draw) no longer hands the turn over.
            LeanTween.cancel(xObj[a]);
            xObj[a].SetActive(false);
            oObj[a].SetActive(false);
            matrice[a] = 0;
        }

        for (int a = 0; a < lineeVittoria.Length; a++)
        {
            lineeVittoria[a].SetActive(false);
        }
        vinto = false;
    }

    void Pareggio()
    {
        // A draw clears the board at once, with no delay for an end-of-round fade.
        Singleton<GestoreSuoni>.Instance.Play(suoni[1], 1f, 0.0f, 1f, 1, false);
        Ripeti();
    }
}
