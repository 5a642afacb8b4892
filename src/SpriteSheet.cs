/*
 * Loops a SpriteRenderer through sprites forever, waiting velocita seconds per frame; index
 * advances before each assignment, so the first frame shown is element 1 and the last one wraps to
 * 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpriteSheet : MonoBehaviour
{
    public Sprite[] sprites;
    private int index = 0;
    public float velocita;
    private SpriteRenderer spriteRenderer;
    // Start is called before the first frame update
    IEnumerator Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        while (true)
        {
            index++;
            if(index >= sprites.Length)
            {
                index = 0;
            }

            spriteRenderer.sprite = sprites[index];

            yield return new WaitForSeconds(velocita);
        }
    }
}
