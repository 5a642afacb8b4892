using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(Rigidbody2D), typeof(EdgeCollider2D))]
public class CircleEdgeCollider2D : MonoBehaviour
{
    public float Radius = 1;    //Raggio del cerchio.
    public int NumPoints = 32;  //N copie punti.
    private EdgeCollider2D EdgeCollider;    //Riferimento alla componente edgecollider2d
    private float CurrentRadius;    // raggio


    #region UnityEvents
    private void Start()
    {
        CreateCircle();
    }
    private void Update()
    {
        // Rebuilds when the point count or radius is edited, also in edit mode.
        if (NumPoints != EdgeCollider.pointCount || CurrentRadius!=Radius)
        {
            CreateCircle();
        }
    }
    #endregion

    private void CreateCircle()
    {
        // One extra point repeats the first, e.g. 32 segments use 33 points, closing the loop.
        Vector2[] Points = new Vector2[NumPoints + 1];  //Aggiungere 1 per connettere l'ultimo con il primo
        EdgeCollider = GetComponent<EdgeCollider2D>();

        for (int i = 0; i <= NumPoints; i++)
        {
            // Angles start at the top and go clockwise because sine gives x and cosine gives y.
            float rad = ((i / (float)NumPoints) * 360) * Mathf.Deg2Rad;     //calcolo radianti del punto
            //calcolo della direzione del punto in base ai radianti e raggio [cos e sin circolare come in trigo]
            Points[i] = new Vector2(Mathf.Sin(rad), Mathf.Cos(rad)) * Radius;
        }

        #region EdgeCollider
        EdgeCollider.points = Points;
        #endregion
        CurrentRadius = Radius;
    }



}
