/*
 * Swings the object between points[0] and points[1]: the sine is mapped to 0..1, starting at the
 * midpoint, with one cycle every 2π/speed seconds (about 6.3 at speed 1).
 */
using UnityEngine;

public class Goaler : MonoBehaviour
{
   
    [SerializeField]float speed = 1f;
    public Transform[] points;

    void Start()
    {
        
    }

    
    void Update()
    {
        transform.position =  Vector3.Lerp(points[0].position, points[1].position, (Mathf.Sin(speed * Time.time) + 1.0f) / 2.0f);




    }
}
