/*
 * Recycles the road the same way as the plain street: the MainCamera-tagged object hitting this
 * collider clears the blocks, moves the parent 120 units on z and respawns them. Here some points
 * may stay empty, and a public speed value ramps up every frame.
 */
using UnityEngine;

public class DynamicStreet_2 : MonoBehaviour
{

    [SerializeField] Transform[] points;
    [SerializeField] GameObject[] prefabs;
    [SerializeField] GameObject WayStart_Delete;
    public float speed = 7f;
    GameObject[] blockobjects;
    void Start()
    {
        blockobjects = new GameObject[points.Length];
        spawnobjects();
    }


    void Update()
    {

        // This is the same stepped ramp as the ball's; at timeScale 1, climbing from 7 to 20 takes
        // 1300 frames.
        if (speed <= 20)
        {
            speed = speed + 0.01f * Time.timeScale;
        }
        else if (speed <= 30)
        {
            speed = speed + 0.002f * Time.timeScale;
        }
        else if (speed <= 40)
        {
            speed = speed + 0.001f * Time.timeScale;
        }
        else if (speed <= 50)
        {
            speed = speed + 0.0005f * Time.timeScale;
        }
        else
        {
            speed = speed + 0.0001f * Time.timeScale;
        }
    }
    private void OnCollisionEnter(Collision collision)
    {

        if (collision.transform.tag == "MainCamera")
        {

            destroyobjects();
            transform.parent.position += new Vector3(0, 0, 120);
            spawnobjects();
            WayStart_Delete.gameObject.SetActive(false);
        }

    }
    void spawnobjects()
    {
        for (int i = 0; i < points.Length; i++)
        {
            // x is 0, 1 or 2, and a 2 leaves that point empty, so only the first two prefabs are
            // ever placed and about a third of points get nothing.
            int x = Random.Range(0, 3);
            if (x != 2)
            {
                blockobjects[i] = Instantiate(prefabs[x], points[i].transform.position, Quaternion.identity);

            }

        }



    }
    void destroyobjects()
    {
        foreach (GameObject block in blockobjects)
        {
            Object.Destroy(block);
        }
    }
}
