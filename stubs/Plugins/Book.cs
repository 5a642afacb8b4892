// Replacement of Book (page-curl book plugin), written from the calls src/Libro.cs makes: bookPages, currentPage. The page curl is a drawing effect, so it only holds the pages and where the reader is.
using UnityEngine;

public class Book : MonoBehaviour
{
    public Sprite[] bookPages;
    public int currentPage = 0;
}
