// The start: Unity loads the scripts; here this short program plays the host's part for the tic-tac-toe board.
// It builds what the scene holds, hands each cell number read from standard input to CliccaHotspot as the
// cell's button does, steps frames until the computer has answered, and prints the board.
using System;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
    static TrisController tris;

    static GameObject Segno(string nome)
    {
        var go = new GameObject(nome, typeof(RectTransform));
        go.AddComponent<Image>();
        go.SetActive(false);
        return go;
    }

    static void Main()
    {
        Host.Reset(Environment.TickCount);
        new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>().orthographic = true;
        var suoni = new GameObject("GestoreSuoni");
        suoni.AddComponent<GestoreSuoni>().canali = new[] { suoni.AddComponent<AudioSource>(), suoni.AddComponent<AudioSource>(), suoni.AddComponent<AudioSource>() };

        tris = new GameObject("Tris").AddComponent<TrisController>();
        tris.colori = new[] { Color.white, new Color(0, 0, 1), new Color(1, 0, 0) };
        tris.xObj = new GameObject[9];
        tris.oObj = new GameObject[9];
        tris.lineeVittoria = new GameObject[8];
        for (int i = 0; i < 9; i++) { tris.xObj[i] = Segno("X" + i); tris.oObj[i] = Segno("O" + i); }
        for (int i = 0; i < 8; i++) tris.lineeVittoria[i] = Segno("Linea" + i);
        tris.suoni = new AudioClip[4];
        for (int i = 0; i < 4; i++) tris.suoni[i] = AudioClip.Create("suono" + i, 22050, 1, 44100, false);
        Host.Step();

        Console.WriteLine("Tic-tac-toe: type a cell number 0-8 (rows from the top), one a line.");
        Stampa();
        string riga;
        while ((riga = Console.ReadLine()) != null)
        {
            if (!int.TryParse(riga.Trim(), out int cella) || cella < 0 || cella > 8) { Console.WriteLine("A cell is 0 to 8."); continue; }
            if (tris.matrice[cella] != 0 || tris.cantTouch) { Console.WriteLine("Cell " + cella + " is taken."); continue; }
            // The board is kept as it last stood, since a win or draw clears it.
            int[] ultimo = (int[])tris.matrice.Clone();
            ultimo[cella] = 1;
            tris.CliccaHotspot(cella);
            // The X fades in, the computer answers, its O fades in: until the board takes clicks again.
            int vincitore = 0;
            for (int i = 0; i < 600 && (tris.cantTouch || !tris.tuoTurno); i++)
            {
                Host.Step();
                if (Array.Exists(tris.matrice, v => v != 0)) ultimo = (int[])tris.matrice.Clone();
                // A win shows its line, in the colour of who won, until the board is cleared.
                GameObject linea = Array.Find(tris.lineeVittoria, g => g.activeSelf);
                if (linea != null) { Color c = linea.GetComponent<Image>().color; c.a = 1; vincitore = Array.IndexOf(tris.colori, c); }
            }
            Stampa(ultimo);
            if (vincitore == 1) Console.WriteLine("You win! The board is cleared.");
            else if (vincitore == 2) Console.WriteLine("The computer wins! The board is cleared.");
            else if (!Array.Exists(ultimo, v => v == 0)) Console.WriteLine("Draw! The board is cleared.");
        }
    }

    static void Stampa(int[] m = null)
    {
        m = m ?? tris.matrice;
        for (int r = 0; r < 3; r++)
            Console.WriteLine(" " + string.Join(" | ", Array.ConvertAll(new[] { m[r * 3], m[r * 3 + 1], m[r * 3 + 2] }, v => v == 1 ? "X" : v == 2 ? "O" : " ")) + (r < 2 ? "\n---+---+---" : "\n"));
    }
}
