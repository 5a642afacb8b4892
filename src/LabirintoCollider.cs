/*
 * Any 2D collider entering this trigger plays the win sound and regenerates the maze.
 */
using UnityEngine;

public class LabirintoCollider : MonoBehaviour
{
    public Labirinto labirinto;

    public AudioClip suonoVittoria;
    private void OnTriggerEnter2D(Collider2D other)
    {
        Singleton<GestoreSuoni>.Instance.Play(suonoVittoria, 1f, 0f, 1f, 1);
        labirinto.GeneraPuzzle();
    }
}
